/*
 * Empty marker attribute for classes and structs; it holds no data or logic.
 */
using System;

namespace Velvotec.Assertions
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	internal sealed class EditingAttribute : Attribute
	{

	}
}
