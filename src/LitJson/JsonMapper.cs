/*
 * Holds a reflected member with its type and whether it is a field, plus a delegate that builds
 * wrappers.
 */
using System;
using System.Reflection;


namespace LitJson
{
	internal struct PropertyMetadata
	{
		public MemberInfo Info;
		public bool       IsField;
		public Type       Type;
	}
    public delegate IJsonWrapper WrapperFactory();

}
