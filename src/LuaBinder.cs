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
		BuildingTimeModWrap.Register(L);
		CharacterWrap.Register(L);
		CityBoardWrap.Register(L);
		CityBuildingHeadWrap.Register(L);
		CityWrap.Register(L);
		ConstWrap.Register(L);
		FightCharacterWrap.Register(L);
		FightLegionWrap.Register(L);
		FightStageWrap.Register(L);
		FileUtilWrap.Register(L);
		// Lowercase names sort among their neighbours, so fruitWrap follows FileUtilWrap and
		// stringWrap follows StringUtilWrap.
		fruitWrap.Register(L);
		GameManagerWrap.Register(L);
		GUIUtilityWrap.Register(L);
		LegionWrap.Register(L);
		R2SDKWrap.Register(L);
		ResourceManagerWrap.Register(L);
		ResourceModWrap.Register(L);
		ScenceManagerWrap.Register(L);
		SDKHelperWrap.Register(L);
		ShowPingWrap.Register(L);
		SplusSDKWrap.Register(L);
		// System_ObjectWrap is its own registration, separate from ObjectWrap, and sorts by that
		// full name.
		TableUtilWrap.Register(L);
		TextGeneratorWrap.Register(L);
		// Nested types are named outer type, underscore, inner type, and follow their outer type's
		// entry.
		// Types outside the global namespace keep their full name with dots turned into
		// underscores, the same form DelegateType builds for non-generic delegate names.
		VoiceManagerWrap.Register(L);
		WorldMapThumbCameraWrap.Register(L);
	}
}
