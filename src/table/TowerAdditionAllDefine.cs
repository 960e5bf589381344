/*
 * Table row holding an Id, a Level and a float Addition.
 */
namespace table {
  public class TowerAdditionAllDefine {
    public int Id;

    public int Level;

    public float Addition;
  }
}
