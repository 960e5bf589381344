/*
 * Table row holding an Id, a Unit name and a Power10 integer.
 */
namespace table {
  public class UnitsDefine {
    public int Id;

    public string Unit = "";

    public int Power10;
  }
}
