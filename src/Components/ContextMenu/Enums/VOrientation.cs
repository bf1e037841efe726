/*
 * Declares four values, North, South, Center and None, in the context-menu enums.
 */
namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;

public enum VOrientation
{
		North,
		South,
		Center,
		None
}
