/*
 * Renders an image either as an inline svg that points at a symbol through a nested use element,
 * or as a plain img tag. OnParametersSet first turns Value into an IImage: it takes Value as is
 * when it already is one, or builds one from a string path when ImageType is set. A Vector type
 * goes through AssetHelper.GetSvgImg, and any other type becomes a plain Image. Any non-null
 * Height, Width, ClassName or Alt parameter then overwrites the matching image property, and
 * BuildRenderTree draws from that resolved image, rendering nothing while none exists.
 */
using Microsoft.AspNetCore.Components;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Models;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components.Rendering;

namespace MobileHealthFund.Web.Components
{
    public class Img : ComponentBase
    {
        [Inject]
        public AssetHelper AssetHelper { get; set; } = null!;

        [Parameter]
        public object Value { get; set; } = null!;

        [Parameter]
        public string? Alt { get; set; }

        [Parameter]
        public string? ClassName { get; set; }

        [Parameter]
        public int? Height { get; set; }

        [Parameter]
        public int? Width { get; set; }

        [Parameter]
        public bool FullWidth { get; set; }

        [Parameter]
        public ImageType ImageType { private get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public IReadOnlyDictionary<string, object> AdditionalAttributes { get; set; } = null!;

        private IImage? _image;

        protected override void OnParametersSet()
        {
            if (Value is IImage)
            {
                _image = Value as IImage;
            }
            else if (Value is string && ImageType != ImageType.Undefined)
            {
                _image = ImageType == ImageType.Vector ? AssetHelper.GetSvgImg(Value as string) : new Image(Value as string);
            }

            if (_image is null)
                return;

            if (Height != null)
                _image.Height = Height;

            if (Width != null)
                _image.Width = Width;

            if (ClassName != null)
                _image.ClassName = ClassName;

            if (Alt != null)
                _image.Alt = Alt;
        }


        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            if (_image is not null)
            {
                // This is an exact type check, so a subclass of SvgImg would take the img branch;
                // the ImageType property plays no part here.
                if (_image.GetType() == typeof(SvgImg))
                {
                    __builder.OpenElement(0, "svg");
                    // Captured extra attributes go first, so the explicit attributes below win
                    // when a name repeats, since later attributes override earlier ones in Blazor.
                    __builder.AddMultipleAttributes(1, AdditionalAttributes);
                    __builder.AddAttribute(2, "alt", _image.Alt == null ? "" : _image.Alt);
                    // Unlike the img branch, a null height is not defaulted here, and FullWidth
                    // replaces the width with "100%".
                    __builder.AddAttribute(3, "height", (object?)(_image.Height as int?));
                    __builder.AddAttribute(4, "width", (FullWidth ? "100%" : (object?)(_image.Width as int?)));
                    __builder.AddAttribute(5, "class", "image " + _image.ClassName);
                    __builder.OpenElement(6, "use");
                    __builder.AddAttribute(7, "href", _image.GetPath());
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else
                {
                    __builder.OpenElement(8, "img");
                    __builder.AddMultipleAttributes(9, AdditionalAttributes);
                    __builder.AddAttribute(10, "src", _image.GetPath());
                    __builder.AddAttribute(11, "alt", _image.Alt == null ? "" : _image.Alt);
                    // Missing sizes fall back to 24; for example, Height null and Width 40 renders
                    // height=24 and width=40.
                    __builder.AddAttribute(12, "height", (object?)(_image.Height == null ? 24 : _image.Height));
                    __builder.AddAttribute(13, "width", (object?)(_image.Width == null ? 24 : _image.Width));
                    __builder.AddAttribute(14, "class", "image " + _image.ClassName);
                    __builder.CloseElement();
                }
            }
        }
    }
}
