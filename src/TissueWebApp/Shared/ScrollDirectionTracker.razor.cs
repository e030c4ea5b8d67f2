/*
 * Forwards scroll events reported by JavaScript to the parent component. After the first render,
 * it registers this instance with "scrollTracker.init" for the element named by ElementId. The
 * script then calls the three JSInvokable methods, and each one forwards its value to its matching
 * callback only while Enabled is true. It renders nothing of its own, only ChildContent. On
 * disposal it calls "scrollTracker.cleanup" with the same ElementId and then releases the .NET
 * reference.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor.DropDowns;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Shared
{
    public class ScrollDirectionTracker : ComponentBase, IAsyncDisposable
    {
        [Inject]
        IJSRuntime? JS { get; set; } = null!;

        [Inject]
        NavigationManager? Navigation { get; set; } = null!;

        [Parameter] public bool Enabled { get; set; } = false;

        [Parameter] public string ElementId { get; set; } = "WLGrid";

        [Parameter] public RenderFragment ChildContent { get; set; } = null!;

        [Parameter] public EventCallback<string> OnScrollDirectionChanged { get; set; }
        [Parameter] public EventCallback<string> OnScrollSourcNotifieed { get; set; }

        [Parameter] public EventCallback<double> OnGetMouseWheelSetting { get; set; }

        private ElementReference ScrollContainer;
        private DotNetObjectReference<ScrollDirectionTracker>? dotNetRef = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddContent(0, ChildContent);
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Init runs only on the first render, so each component instance registers with the
            // script once.
            if (firstRender)
            {
                try
                {
                    // This reference lets the script call the JSInvokable methods on this
                    // instance. It is kept in a field so DisposeAsync can release it later.
                    dotNetRef = DotNetObjectReference.Create(this);

                    await JS!.InvokeVoidAsync("scrollTracker.init",
                        ElementId,
                        dotNetRef);
                }
                catch (Exception)
                {
                }
            }
        }

        [JSInvokable]
        public async Task NotifyScrollDirection(string direction)
        {
            // Calls that arrive while Enabled is false are dropped, not queued for later.
            if (Enabled)
            {
                await OnScrollDirectionChanged.InvokeAsync(direction);
            }
        }

        [JSInvokable]
        public async Task NotifyScrollSource(string source)
        {
            if (Enabled)
            {
                await OnScrollSourcNotifieed.InvokeAsync(source);
            }
        }

        [JSInvokable]
        public async Task GetMouseWheelSetting(double deltaY)
        {
            if (Enabled)
            {
                await OnGetMouseWheelSetting.InvokeAsync(deltaY);
            }
        }

        public async ValueTask DisposeAsync()
        {
            // A null reference means init never created one, so there is nothing to clean up.
            if (dotNetRef != null)
            {
                try
                {
                    // Cleanup receives the same ElementId that init used.
                    await JS!.InvokeVoidAsync("scrollTracker.cleanup", ElementId);
                    dotNetRef.Dispose();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
