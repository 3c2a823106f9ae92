/*
 * Defines a serializable exception type with optional message and inner exception and no members
 * of its own.
 */
using System;
using System.Security.Permissions;

[Serializable]
public class DebugCrashException : Exception
{
	public DebugCrashException() {}
	public DebugCrashException(string message) : base(message) {}
	public DebugCrashException(string message, Exception inner) : base(message, inner) { }
}
