namespace SilverlightImageBlur
{
    /// <summary>
    /// How PixelSnapBehavior moves an element onto whole screen pixels.
    /// </summary>
    public enum PixelSnapType
    {
        // Not snapped; an unset value reads as None.
        None,
        // Math.Round to the nearest pixel.
        Closest,
        // The cast to int, toward zero.
        Truncate
    }
}
