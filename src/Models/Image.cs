/*
 * Pairs an image path with display settings that the Img component may overwrite. The constructor
 * fixes ImageType as Binary for Image or Vector for SvgImg, and only subclasses can change it.
 * GetPath is virtual, so subclasses may compute the path differently.
 */
namespace MobileHealthFund.Web.Models
{
    public class Image : IImage
    {
        protected string? Path;

        public string? Alt { get; set; }
        public string? ClassName { get; set; }

        public ImageType ImageType { get; protected set; }

        public int? Width { get; set; }
        public int? Height { get; set; }

        public Image(string path)
        {
            Path = path;
            ImageType = ImageType.Binary;
        }

        public virtual string GetPath()
        {
            return Path;
        }
    }


    public class SvgImg : Image
    {
        public SvgImg(string path) : base(path)
        {
            ImageType = ImageType.Vector;
        }
    }
}
