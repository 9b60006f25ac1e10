/// <summary>
/// Anchor values given to MultiScreen; the menu uses Top, Bottom and Middle.
/// </summary>
public enum Anchor
{
    Top,
    Bottom,
    Middle,
}
