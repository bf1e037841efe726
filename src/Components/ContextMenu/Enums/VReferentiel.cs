/*
 * Declares four values: Top, Middle and Bottom positions, plus Cursor.
 */
namespace com.evrivo.lib.BlazorComponents.Components.ContextMenu.Enums;

public enum VReferentiel
{
		Top,
		Middle,
		Bottom,
		Cursor
}
