namespace SilverlightImageBlur
{
    /// <summary>
    /// How PixelSnapBehavior moves an element onto whole screen pixels.
    /// </summary>
    public enum PixelSnapType
    {
        // Not snapped; the default, so an unset value reads as None.
        None,
        // Moved to the nearest whole pixel (Math.Round).
        Closest,
        // Cut to a whole pixel by the cast to int, toward zero.
        Truncate
    }
}
