// Stand-in for the Plugin.Media.Abstractions package: the camera and photo library contract.
namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
    }
}
