using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Notifications;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages
{
    /// <summary>
    /// The toast of a page (ToastObj, captured by the page's @ref) and its title, content and style.
    /// </summary>
    public class ToastBase : ComponentBase
    {
        protected SfToast ToastObj { get; set; }
        protected string ToastTitle { get; set; }
        protected string ToastContent { get; set; }
        protected string ToastCssClass { get; set; }

        protected Task ShowToast(string title, string content, bool isError = false)
        {
            ToastTitle = title;
            ToastContent = content;
            ToastCssClass = isError ? "e-toast-danger" : "e-toast-success";
            return ToastObj?.ShowAsync(new ToastModel { Title = ToastTitle, Content = ToastContent, CssClass = ToastCssClass }) ?? Task.CompletedTask;
        }
    }
}
