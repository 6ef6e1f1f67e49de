/// <summary>
/// Music and sound volumes that stay between scenes.
/// </summary>
public static class StaticHolder
{
    public static float music = 1f;
    public static float sound = 1f;
}
