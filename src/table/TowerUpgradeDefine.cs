/*
 * Table row for one upgrade level. It holds twenty-two MLevel text columns, a set of CostGold text
 * columns and a list of big integers. All the text columns default to empty strings, and the cost
 * column names run CostGold, CostGold1 to CostGold13, then CostGold18.
 */
using System.Collections.Generic;
using System.Numerics;

namespace table {
  public class TowerUpgradeDefine {
    public int Level;

    public string MLevel1 = "";

    public string MLevel2 = "";

    public string MLevel3 = "";

    public string MLevel4 = "";

    public string MLevel5 = "";

    public string MLevel6 = "";

    public string MLevel7 = "";

    public string MLevel8 = "";

    public string MLevel9 = "";

    public string MLevel10 = "";

    public string MLevel11 = "";

    public string MLevel12 = "";

    public string MLevel13 = "";

    public string MLevel14 = "";

    public string MLevel15 = "";

    public string MLevel16 = "";

    public string MLevel17 = "";

    public string MLevel18 = "";

    public string MLevel19 = "";

    public string MLevel20 = "";

    public string MLevel21 = "";

    public string MLevel22 = "";

    public string CostGold = "";

    public string CostGold1 = "";

    public string CostGold2 = "";

    public string CostGold3 = "";

    public string CostGold4 = "";

    public string CostGold5 = "";

    public string CostGold6 = "";

    public string CostGold7 = "";

    public string CostGold8 = "";

    public string CostGold9 = "";

    public string CostGold10 = "";

    public string CostGold11 = "";

    public string CostGold12 = "";

    public string CostGold13 = "";

    public string CostGold18 = "";

    /// <summary>
    /// Typed as BigInteger, unlike the text columns above, and starts empty.
    /// </summary>
    public List<BigInteger> MLevels = new List<BigInteger>();
  }
}
