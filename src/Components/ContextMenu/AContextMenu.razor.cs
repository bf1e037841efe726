/*
 * Base for context menus that can wait before showing and cancel a pending show. The public Show
 * and Hide forward to ShowWithDelay and HideWithDelay on _contextMenu, and those call the virtual
 * Show and Hide, which a derived menu overrides to do the actual work. The semaphore guards only
 * the check, creation and cancelling of the shared CancellationTokenSource; the delay and the show
 * or hide run outside it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;

namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu;

public abstract class AContextMenu : ComponentBase, IDisposable
{
    [Parameter] public string VOffset { get; set; } = "0px";
    [Parameter] public string HOffset { get; set; } = "0px";
    [Parameter] public ETrigger Trigger { get; set; } = ETrigger.Click;
    [Parameter] public List<ECloseTrigger> CloseTrigger { get; set; } = new() { ECloseTrigger.ClickIn, ECloseTrigger.ClickOut };
    [Parameter] public HOrientation HorizontalOrientation { get; set; } = HOrientation.East;
    [Parameter] public VOrientation VertialOrientation { get; set; } = VOrientation.South;
    [Parameter] public HReferentiel HorizontalReferentiel { get; set; } = HReferentiel.Left;
    [Parameter] public VReferentiel VerticalReferentiel { get; set; } = VReferentiel.Bottom;
    [Parameter] public EventCallback OnShow { get; set; }
    [Parameter] public EventCallback OnHide { get; set; }
    [Parameter] public bool PositionMenuAuto { get; set; } = false;
    /// <summary>
    /// Target of Toggle, Show and Hide; it must be set before any of them is called, or they throw.
    /// </summary>
    protected AContextMenu _contextMenu { get; set; }

    public virtual async Task Toggle(MouseEventArgs args = null)
    {
        await _contextMenu.Toggle(args);
    }

    public virtual async Task Show(MouseEventArgs args = null)
    {
        await _contextMenu.ShowWithDelay(args);
    }

    public virtual async Task Hide(MouseEventArgs args = null)
    {
        await _contextMenu.HideWithDelay(args);
    }

    [Parameter] public int TriggerDelay { get; set; } = 0;
    private CancellationTokenSource cancellationTokenSource { get; set; }
    private SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1);

    public async Task HideWithDelay(MouseEventArgs args = null)
    {
        await semaphoreSlim.WaitAsync();
        // Only a live source is cancelled: a null or already cancelled one means no delayed show
        // is pending. Hiding itself is never delayed.
        if (!(cancellationTokenSource?.IsCancellationRequested ?? true))
        {
            await cancellationTokenSource.CancelAsync();
        }
        semaphoreSlim.Release();
        await Hide(args);
    }

    public void Dispose()
    {
        cancellationTokenSource?.Cancel();
    }

    public async Task ShowWithDelay(MouseEventArgs args = null)
    {
        await semaphoreSlim.WaitAsync();
        if (TriggerDelay > 0)
        {
            // A live source is reused, so overlapping delayed shows share one token and a single
            // hide cancels all of them; a missing or cancelled source is replaced.
            if (cancellationTokenSource?.IsCancellationRequested ?? true)
            {
                cancellationTokenSource = new CancellationTokenSource();
            }
        }
        semaphoreSlim.Release();

        if (TriggerDelay > 0)
        {
            try
            {
                // Example: with TriggerDelay 300 this waits 300 ms; a HideWithDelay or Dispose in
                // that window throws here and the show is dropped.
                await Task.Delay(TriggerDelay, cancellationTokenSource.Token);
            }
            catch (TaskCanceledException)
            {
                return;
            }
        }
        await Show(args);
    }
}
