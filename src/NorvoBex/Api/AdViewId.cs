namespace NorvoBex.Api 
{
    /// <summary>
    /// Only the first member is pinned to 1; the rest follow in order, so inserting or reordering
    /// entries shifts every later id.
    /// </summary>
    public enum AdViewId {
        Place1_BuffDraft = 1,//卡池福袋
        Place2_BuffRecruit,//招兵栏位
        Place3_BuffMerge,//炮塔合成
        Place4_BuffSpeed,//加速按钮
        Place5_BuffGold,//金币翻倍
        Place6_FreeCrystal,//赠送水晶
        Place7_Ufo,//UFO
        Place8_OfflineGold,//离线收益双倍
        Place9_FreeTower,//赠送炮塔
    }
}
