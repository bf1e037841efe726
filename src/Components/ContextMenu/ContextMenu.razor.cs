/*
 * Renders a wrapper div around the Context content that opens a menu on the chosen mouse trigger
 * and closes it on the chosen close triggers. Opening measures the wrapper through the injected
 * service, turns the orientation and referential settings into a CSS position string in MenuStyle,
 * and registers the menu in the service's container; closing removes it. The container's Exists
 * check makes repeated shows or hides do nothing, and _visible records which one ran last for
 * Toggle. Every trigger goes through ShowWithDelay or HideWithDelay, so TriggerDelay and its
 * cancellation apply to all of them.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Threading.Tasks;
using com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;

namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu;

public class ContextMenu : AContextMenu
{
    /// <summary>
    /// New for each instance and rendered as the wrapper's id, so the service's JavaScript can find
    /// this element to measure it.
    /// </summary>
    public string ContextId { get; private set; } = Guid.NewGuid().ToString();
    [Inject] private IContextMenuService ContextMenuService { get; set; }
    [Parameter] public string Style { get; set; }
    [Parameter] public string Class { get; set; }
    [Parameter] public RenderFragment Context { get; set; }
    [Parameter] public RenderFragment Menu { get; set; }
    private bool _visible { get; set; } = false;
    private ContextMenuContainer ContextMenuContainer => ContextMenuService.Container;
    /// <summary>
    /// Position and transform declarations for the menu, rebuilt by UpdateMenuStyle whenever a
    /// style is built from a mouse event.
    /// </summary>
    public string MenuStyle = "";
    /// <summary>
    /// Last measured viewport rectangle of the wrapper; refreshed only by BuildStyle and used both
    /// for anchoring and for the context mouse-out test.
    /// </summary>
    private BoundingClientRect _dimensions = new();

    public override async Task Toggle(MouseEventArgs args = null)
    {
        if (args is not null)
        {
            // Measured before deciding, so the style follows this event even if the show is
            // delayed; Show builds it again from the same args.
            await BuildStyle(args);
        }

        if (_visible)
        {
            // The event is not passed on, since hiding needs no position.
            await HideWithDelay();
        }
        else
        {
            await ShowWithDelay(args);
        }
    }

    public override async Task Show(MouseEventArgs args = null)
    {
        // Already registered: a second show, such as a delayed one arriving late, changes nothing,
        // not even the style.
        if (ContextMenuContainer.Exists(this))
        {
            return;
        }
        if (args is not null)
        {
            await BuildStyle(args);
        }

        ContextMenuContainer.AddMenu(this);
        await OnShow.InvokeAsync();
        _visible = true;
    }

    public override async Task Hide(MouseEventArgs args = null)
    {
        if (!ContextMenuContainer.Exists(this))
        {
            return;
        }
        ContextMenuContainer.RemoveMenu(this);
        await OnHide.InvokeAsync();
        _visible = false;
    }

    private async Task OnTrigger(MouseEventArgs args)
    {
        // Every open trigger lands here, so the show waits TriggerDelay ms first and is positioned
        // from this event.
        await ShowWithDelay(args);
    }

    public async Task OnClickIn(MouseEventArgs args)
    {
        if (!CloseTrigger.Contains(ECloseTrigger.ClickIn))
        {
            return;
        }
        await HideWithDelay();
    }

    public async Task OnClickOut(MouseEventArgs args)
    {
        if (!CloseTrigger.Contains(ECloseTrigger.ClickOut))
        {
            return;
        }
        await HideWithDelay();
    }

    public async Task OnWheel(EventArgs arg)
    {
        // Any wheel event over the wrapper closes the menu, whatever CloseTrigger holds.
        await HideWithDelay();
    }

    private async Task OnContextMouseOut(MouseEventArgs args)
    {
        if (!CloseTrigger.Contains(ECloseTrigger.ContextMouseOut))
        {
            return;
        }
        // Example: a wrapper at X 100, Y 50, 200 wide and 40 high gives corners (100, 50) and
        // (300, 90); a pointer at (300, 70) counts as inside, edges included, so the menu stays
        // open.
        Pos topLeft = new Pos(_dimensions.X, _dimensions.Y);
        Pos bottomRight = new Pos(_dimensions.X + _dimensions.Width, _dimensions.Y + _dimensions.Height);
        Pos pointer = new Pos(args.ClientX, args.ClientY);

        if (pointer.AboveOrEqual(topLeft) && pointer.UnderOrEqual(bottomRight))
        {
            return;
        }
        await HideWithDelay();
    }

    public async Task OnMouseOut(MouseEventArgs args)
    {
        if (!CloseTrigger.Contains(ECloseTrigger.MouseOut))
        {
            return;
        }
        await HideWithDelay();
    }

    private async Task BuildStyle(MouseEventArgs args)
    {
        // Measured on every build, so scrolling or layout changes since the last show are picked
        // up.
        _dimensions = await ContextMenuService.GetBoundingClientRect(ContextId);
        if (PositionMenuAuto)
        {
            BrowserDimension size = await ContextMenuService.GetDimensions();
            double width = size.Width;
            double height = size.Height;
            var savedHorizontalReferentiel = HorizontalReferentiel;
            var savedVerticalReferentiel = VerticalReferentiel;
            var savedHorizontalOrientation = HorizontalOrientation;
            var savedVerticalOrientation = VertialOrientation;

            // Auto mode picks by the quadrant of the wrapper's top-left corner. Example: in a 1200
            // by 800 viewport a wrapper at (900, 100) is past 600 and within 400, so the menu
            // hangs from its right edge growing west and from its bottom growing south.
            if (_dimensions.X <= width / 2)
            {
                HorizontalReferentiel = HReferentiel.Left;
                HorizontalOrientation = HOrientation.East;
            }
            else
            {
                HorizontalReferentiel = HReferentiel.Right;
                HorizontalOrientation = HOrientation.West;
            }
            if (_dimensions.Y <= height / 2)
            {
                VerticalReferentiel = VReferentiel.Bottom;
                VertialOrientation = VOrientation.South;
            }
            else
            {
                VerticalReferentiel = VReferentiel.Top;
                VertialOrientation = VOrientation.North;
            }
            await UpdateMenuStyle(args);
            // The caller's parameter values come back, so the automatic choice affects only this
            // one style string.
            HorizontalReferentiel = savedHorizontalReferentiel;
            VerticalReferentiel = savedVerticalReferentiel;
            HorizontalOrientation = savedHorizontalOrientation;
            VertialOrientation = savedVerticalOrientation;
        }
        else
        {
            await UpdateMenuStyle(args);
        }
    }

    private async Task UpdateMenuStyle(MouseEventArgs args)
    {
        Pos posContext = new Pos(_dimensions.X, _dimensions.Y);
        Pos posMouse = new Pos(args.ClientX, args.ClientY);
        Pos posMenu = await GetMenuPos(posMouse, posContext);
        var vert = GetCssVertialOrientation(posMenu);
        var hor = GetCssHorizontalOrientation(posMenu);
        // Without a center orientation this part is a bare semicolon; the parts already end in
        // semicolons, so the join leaves empty declarations, which CSS ignores.
        var center = ";";

        if (VertialOrientation == VOrientation.Center && HorizontalOrientation == HOrientation.Center)
        {
            center = "transform: translate(50%, 50%);";
        }
        else if (VertialOrientation == VOrientation.Center)
        {
            center = "transform: translateY(50%);";
        }
        else if (HorizontalOrientation == HOrientation.Center)
        {
            center = "transform: translateX(50%);";
        }
        MenuStyle = string.Join("; ", [vert, hor, center]);
    }

    /// <summary>
    /// Anchor point in the same viewport coordinates as _dimensions, the cursor included for Cursor
    /// referentials.
    /// </summary>
    private async Task<Pos> GetMenuPos(Pos cursor, Pos context)
    {
        // Example: a wrapper at X 100 and 200 wide gives 100 for Left, 200 for Center and 300 for
        // Right; Cursor takes the event's ClientX instead. Values outside the enum throw.
        double left = HorizontalReferentiel switch
        {
            HReferentiel.Left => context.X,
            HReferentiel.Center => context.X + _dimensions.Width / 2,
            HReferentiel.Right => context.X + _dimensions.Width,
            HReferentiel.Cursor => cursor.X,
            _ => throw new ArgumentOutOfRangeException()
        };
        double top = VerticalReferentiel switch
        {
            VReferentiel.Top => context.Y,
            VReferentiel.Middle => context.Y + _dimensions.Height / 2,
            VReferentiel.Bottom => context.Y + _dimensions.Height,
            VReferentiel.Cursor => cursor.Y,
            _ => throw new ArgumentOutOfRangeException()
        };
        return new Pos(left, top);
    }

    /// <summary>
    /// West anchors the right edge: right = 100vw - x, so the menu ends at x. The "0" format rounds
    /// to a whole number of pixels.
    /// </summary>
    private string GetCssHorizontalOrientation(Pos menu)
    {
        // East and None both anchor the left edge, so the menu starts at x and grows to the right.
        return HorizontalOrientation switch
        {
            HOrientation.West => $"right: calc(100vw - {menu.X:0}px + {HOffset});",
            HOrientation.East => $"left: calc({menu.X:0}px + {HOffset});",
            HOrientation.Center => $"left: max(0,1fr); right: calc(100vw - {menu.X:0}px + {HOffset});",
            HOrientation.None => $"left: calc({menu.X:0}px + {HOffset});",
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    private string GetCssVertialOrientation(Pos menu)
    {
        // North anchors the bottom edge so the menu ends at y, and South anchors the top so it
        // starts there; Center uses the North rule plus the translate from UpdateMenuStyle, and
        // None sets no vertical position.
        return VertialOrientation switch
        {
            VOrientation.North => $" bottom: calc(100vh - {menu.Y:0}px + {VOffset});",
            VOrientation.South => $"top: calc({menu.Y:0}px + {VOffset}); ",
            VOrientation.Center => $" bottom: calc(100vh - {menu.Y:0}px + {VOffset});",
            VOrientation.None => "",
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    private static Func<MouseEventArgs, Task> HandlerIf(bool active, Func<MouseEventArgs, Task> handler)
    {
        // Inactive triggers get a handler that does nothing, so every event attribute is rendered
        // on each pass whatever the parameters.
        return active ? handler : _ => Task.CompletedTask;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", ContextId);
        builder.AddAttribute(2, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandlerIf(Trigger == ETrigger.DbClick, OnTrigger)));
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandlerIf(Trigger == ETrigger.Click, OnTrigger)));
        builder.AddAttribute(4, "oncontextmenu", EventCallback.Factory.Create<MouseEventArgs>(this, HandlerIf(Trigger == ETrigger.RightClick, OnTrigger)));
        // The browser's own context menu is suppressed only when right-click is the trigger.
        builder.AddEventPreventDefaultAttribute(5, "oncontextmenu", Trigger == ETrigger.RightClick);
        builder.AddAttribute(6, "onmouseenter", EventCallback.Factory.Create<MouseEventArgs>(this, HandlerIf(Trigger == ETrigger.Over, OnTrigger)));
        // The inside test uses _dimensions from the last build, so it reflects where the wrapper
        // was when the menu was last positioned.
        builder.AddAttribute(7, "onmouseleave", EventCallback.Factory.Create<MouseEventArgs>(this, HandlerIf(CloseTrigger.Contains(ECloseTrigger.ContextMouseOut), OnContextMouseOut)));
        builder.AddAttribute(8, "onwheel", EventCallback.Factory.Create<WheelEventArgs>(this, OnWheel));
        builder.AddAttribute(9, "class", Class);
        // fit-content makes the div hug its content, so the measured rectangle matches the visible
        // context; caller styles come after and can override it.
        builder.AddAttribute(10, "style", "height: fit-content; width: fit-content; " + Style);
        builder.AddContent(11, Context);
        builder.CloseElement();
    }

    /// <summary>
    /// Filled by property name from the result of the service's getBoundingClientRect call.
    /// </summary>
    public class BoundingClientRect
    {
        /// <summary> Returns the distance of the element's border box's left edge from the left edge of the viewport.</summary>
        public double X { get; set; }
        /// <summary> Returns the distance of the element's border box's top edge from the top edge of the viewport.</summary>
        public double Y { get; set; }
        /// <summary> Returns the width of the element's border box in CSS pixels. </summary>
        public double Width { get; set; }
        /// <summary> Returns the height of the element's border box in CSS pixels. </summary>
        public double Height { get; set; }
        /// <summary> Returns Y</summary>
        public double Top { get; set; }
        /// <summary> Returns X + our width</summary>
        public double Right { get; set; }
        /// <summary> Returns Y + our height</summary>
        public double Bottom { get; set; }
        /// <summary> Returns X</summary>
        public double Left { get; set; }
    }


    /// <summary>
    /// Viewport point; each comparison checks both axes at once, so AboveOrEqual on one corner and
    /// UnderOrEqual on the other make an inclusive rectangle test.
    /// </summary>
    private struct Pos
    {
        public Pos(double x, double y)
        {
            Y = y;
            X = x;
        }

        public double X { get; set; }
        public double Y { get; set; }

        public Pos Add(Pos pos)
        {
            return Add(pos.X, pos.Y);
        }

        public Pos Add(double x, double y)
        {
            return new Pos(X + x, Y + y);
        }

        public Pos Sub(Pos pos)
        {
            return Sub(pos.X, pos.Y);
        }

        public Pos Sub(double x, double y)
        {
            return new Pos(X - x, Y - y);
        }

        public bool UnderOrEqual(Pos pos)
        {
            return X <= pos.X && Y <= pos.Y;
        }

        public bool AboveOrEqual(Pos pos)
        {
            return X >= pos.X && Y >= pos.Y;
        }
    }
}
