/*
 * Price multiplier that starts at 10 and grows 1.5 times per increase, truncated to int: 10, 15,
 * 22, 33.
 */
namespace CodeBase.Data
{
  public class GoldenPouringData
  {
    private const int Initial = 10;
    private const float Multiplier = 1.5f;
    public int GoldPriceMul;
    public GoldenPouringData() => GoldPriceMul = Initial;

    public void IncreasePrice() => GoldPriceMul = (int) (GoldPriceMul * Multiplier);
  }
}
