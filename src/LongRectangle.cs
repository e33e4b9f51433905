/// <summary>
/// A tile held over several rows.
/// </summary>
public class LongRectangle : Rectangle
{
}
