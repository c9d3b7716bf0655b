/*
 * Empty marker attribute usable on any target; it performs no checking.
 */
using System;

namespace Velvotec.Assertions
{
	[AttributeUsage(AttributeTargets.All)]
	internal sealed class NonNullableAttribute : Attribute
	{
	}
}
