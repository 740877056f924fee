/*
 * Tracks the smallest and largest int passed in, keeping them in a pair's a and b fields. Reset
 * primes the bounds inverted, so the first value replaces both, and Valid stays false until then.
 */
namespace ZENVORIA.Collections
{
  public class MinMax
  {
    public MinMax()
    {
      this.Reset();
    }

    public void Reset()
    {
      m_values.a = int.MaxValue;
      m_values.b = int.MinValue;
    }

    public void AdjustMinMax(int value)
    {
      // After Reset, AdjustMinMax(5) passes both tests, so Min and Max both become 5.
      if (value < m_values.a)
      {
        m_values.a = value;
      }
      if (value > m_values.b)
      {
        m_values.b = value;
      }
    }

    public void AdjustMinMax(MinMax values)
    {
      this.AdjustMinMax(values.Min);
      this.AdjustMinMax(values.Max);
    }

    public int Min
    {
      get { return m_values.a; }
    }

    public int Max
    {
      get { return m_values.b; }
    }

    public bool Valid
    {
      get { return this.Min <= this.Max; }
    }

    public override string ToString()
    {
      return "< Min: " + this.Min.ToString() + " , Max: " + this.Max.ToString() + " >";
    }

    private Generic.Pair<int, int> m_values = new Generic.Pair<int, int>(0, 0);
  }
}
