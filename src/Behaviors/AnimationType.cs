/*
 * Six animation kinds that behaviors can choose between.
 */
namespace DailyHoroscopeMobile.Behaviors
{
    public enum AnimationType
    {
        Fade,
        FlipHorizontal,
        FlipVertical,
        Rotate,
        Scale,
        Shake,
    }
}
