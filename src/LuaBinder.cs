using System;

public static class LuaBinder
{
	/// <summary>
	/// Registers each wrapped type on the Lua state L, one Register call per type, all on the same
	/// state pointer.
	/// </summary>
	public static void Bind(IntPtr L)
	{
		// Entries are sorted by wrap class name, ignoring case, not by inheritance: BehaviourWrap
		// is registered before ComponentWrap and ObjectWrap. New entries go at their sorted place.
		CityBoardWrap.Register(L);
		// Lowercase names sort among their neighbours, so fruitWrap follows FileUtilWrap and
		// stringWrap follows StringUtilWrap.
		GUIUtilityWrap.Register(L);
		// System_ObjectWrap is its own registration, separate from ObjectWrap, and sorts by that
		// full name.
		TextGeneratorWrap.Register(L);
		// Nested types are named outer type, underscore, inner type, and follow their outer type's
		// entry.
		// Types outside the global namespace keep their full name with dots turned into
		// underscores, the same form DelegateType builds for non-generic delegate names.
	}
}
