// Stand-in for FFImageLoading.Forms (not served here): a plain Image; the caching is not rebuilt.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        /// <summary>How many days the image stays cached.</summary>
        public int CacheDuration { get; set; }
    }
}
