using ProtoBuf;
using UnityEngine;
using BattleTech;

/// <summary>
/// Unset is 0, the default, and the remaining members take the values 1 (Camera) through 16
/// (SVGImage) in listed order.
/// </summary>
public enum TargetTypeZENVORIA
{
	Unset,
	Camera,
	CanvasGroup,
	Image,
	Light,
	RectTransform,
	Renderer,
	SpriteRenderer,
	Rigidbody,
	Rigidbody2D,
	Text,
	Transform,
	tk2dBaseSprite,
	tk2dTextMesh,
	TextMeshPro,
	LocalizableText,
	SVGImage
}
