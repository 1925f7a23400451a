/*
 * Toast position enum; Top is implicitly zero, so an unset value means Top.
 */
using UnityEngine;

namespace Prime31
{
	public enum GPGToastPlacement
	{
		Top,
		Bottom,
		Center
	}
}
