// Stand-in for Syncfusion Blazor (not available here): the model SfToast.ShowAsync takes.
namespace Syncfusion.Blazor.Notifications
{
    public class ToastModel
    {
        public string Title { get; set; }
        public string Content { get; set; }
        public string CssClass { get; set; }
    }
}
