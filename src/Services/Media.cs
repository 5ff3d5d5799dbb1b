using Plugin.Media.Abstractions;

namespace MobileHealthFund.Web.Services
{
    /// <summary>A browser has no camera for the app; pages take photos from a file input.</summary>
    public class Media : IMedia
    {
        public bool IsCameraAvailable => false;

        public bool IsTakePhotoSupported => false;
    }
}
