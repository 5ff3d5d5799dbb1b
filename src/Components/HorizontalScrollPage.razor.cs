/*
 * Code-behind for a Blazor page whose content scrolls sideways, with scrolling and back navigation
 * handed to JavaScript through IJSRuntime. The arrow buttons call "ScrollLeft" or "ScrollRight" on
 * the element id "horizontal_container_scroll" and pass a reference to this component. After each
 * render, the component passes the same kind of reference to "HorizontalScrollJSHelper". Script
 * can then call the two JSInvokable methods, which update the public end-of-scroll flags. The
 * right action button runs a callback supplied by the parent.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models.ChangeCover;
using Fusion.MobileHealthFund.Core.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MobileHealthFund.Web.Helpers;
using System;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Components
{
    public partial class HorizontalScrollPage
    {

        [Parameter]
        public BaseViewModel ViewModel { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter]
        public string HelpMessage { get; set; }

        /// <summary>
        /// Optional; when it is null, RightBtnClicked completes without doing anything.
        /// </summary>
        [Parameter]
        public Func<Task> RightBtnFunction { get; set; }


        [Parameter]
        public bool IsChangeHospitalCover { get; set; }

        [Inject]
        public AssetHelper AssetHelper
        {
            get; set;
        }

        [Inject]
        IJSRuntime JS
        {
            get; set;
        }

        /// <summary>
        /// Set once when the instance is created, so each component instance gets its own GUID
        /// string.
        /// </summary>
        public string UniqueId = Guid.NewGuid().ToString();

        /// <summary>
        /// These icon properties call AssetHelper on every read, giving a highlighted and a
        /// de-highlighted image for each direction.
        /// </summary>
        private MobileHealthFund.Web.Models.IImage IconRightHightLight => AssetHelper.GetSvgImg("slider_control_right_highlight");

        private MobileHealthFund.Web.Models.IImage IconRightDeHightLight => AssetHelper.GetSvgImg("slider_control_right_de_highlight");

        private MobileHealthFund.Web.Models.IImage IconLeftHightLight => AssetHelper.GetSvgImg("slider_control_left_highlight");

        private MobileHealthFund.Web.Models.IImage IconLeftDeHightLight => AssetHelper.GetSvgImg("slider_control_left_de_highlight");


        private async Task RightBtnClicked()
        {
            if (RightBtnFunction != null)
            {
                await RightBtnFunction.Invoke();
            }
        }


        private async Task BackClicked()
        {
            await JS.InvokeVoidAsync("goBack");
        }


        #region Horizontal Scroll

        /// <summary>
        /// this function is called when we press move right button
        /// </summary>
        private async Task ScrollRight()
        {
            // The DotNetObjectReference lets the script call back into this instance, for example
            // through the JSInvokable methods below.
            await JS.InvokeVoidAsync("ScrollRight", "horizontal_container_scroll", DotNetObjectReference.Create(this));
        }

        /// <summary>
        ///  this function is called when we press move left button
        /// </summary>
        private async Task ScrollLeft()
        {
            await JS.InvokeVoidAsync("ScrollLeft", "horizontal_container_scroll", DotNetObjectReference.Create(this));
        }



        /// <summary>
        /// Starts as true and keeps that value until script reports otherwise through the method
        /// below.
        /// </summary>
        public bool ScrollViewReachRightEnd = true;
        [JSInvokable]
        public void IsScrollViewReachRightEnd(bool yes)
        {
            // Stores whatever value the script passes.
            ScrollViewReachRightEnd = yes;
        }

        public bool ScrollViewReachLeftEnd = true;
        [JSInvokable]
        public void IsScrollViewReachLeftEnd(bool yes)
        {
            ScrollViewReachLeftEnd = yes;
        }

        #endregion


        /// این فنکشن اُس کال بیک ہے جیسے ہی سکرین ہوریزونٹل سکرولنگ ہوتی ہے تو یہ ایگزیکوٹ ہو جائے گا 


        private async Task OnHorizontalScroll()
        {
            await JS.InvokeVoidAsync("HorizontalScrollJSHelper", DotNetObjectReference.Create(this));
        }



        /// <summary>
        /// Runs after every render, not only when firstRender is true, so the helper is invoked
        /// again on each re-render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await OnHorizontalScroll();
        }

    }
}
