/// <summary>
/// Round state shared by the play view's scripts.
/// </summary>
public class RectangleParent
{
    public static bool isGameStart;

    public static bool isGameOver;
}
