/*
 * Defines whether a JSON container is an array or object, and text layout.
 */
using System;

namespace SimpleJSON
{
    public enum JSONContainerType { Array, Object }
    public enum JSONTextMode { Compact, Indent }
}
