/*
 * Provides a deprecated extension that finds a component of type T on this object or its ancestors
 * by delegating to GetComponentInParent.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace ZENVORIA.Extensions
{
	public static class ComponentExtensions
	{
		[Obsolete("Use Component.GetComponentInParent() instead", false)]
		public static T GetComponentUpward<T>(this Component component) where T : Component
		{
			return component.GetComponentInParent<T>();
		}
	}
}
