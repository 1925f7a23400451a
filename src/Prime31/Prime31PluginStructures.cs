/*
 * Facebook session enums with explicit values; None and SSO_ONLY are the zero defaults.
 */
using UnityEngine;


namespace Prime31
{
	public enum FacebookSessionDefaultAudience
	{
		None	= 0,
		OnlyMe	= 1,
		Friends	= 2,
		Everyone = 3
	}


	public enum FacebookSessionLoginBehavior
	{
		SSO_ONLY			= 0,
		SSO_WITH_FALLBACK	= 1,
		SUPPRESS_SSO		= 2
	}
}
