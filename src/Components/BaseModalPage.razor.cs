/*
 * Declares the required child content parameter for a modal page wrapper.
 */
namespace MobileHealthFund.Web.Components;

using Microsoft.AspNetCore.Components;

public partial class BaseModalPage
{
    [Parameter, EditorRequired]
    public RenderFragment? ChildContent { get; set; }
}
