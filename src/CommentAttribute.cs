using UnityEngine;

/// <summary>
/// Comentario que el inspector muestra encima del campo. Solo lo lee el editor.
/// </summary>
public class CommentAttribute : PropertyAttribute {

	/** Texto del comentario */
	public readonly string text;

	/** Texto de ayuda al pasar por encima */
	public readonly string tooltip;

	/** Color del texto */
	public CommentColor color;

	public CommentAttribute(string text) {
		this.text = text;
	}

	/// <summary>
	/// Texto, ayuda, nombre del color y orden en el inspector.
	/// </summary>
	public CommentAttribute(string text, string tooltip, string colorName, int order) {
		this.text = text;
		this.tooltip = tooltip;
		this.order = order;
	}
}

/** Colores del comentario en el inspector */
public enum CommentColor {
	RED
}
