/*
 * Registers each wrap class with the Lua state L by calling its Register, in one fixed
 * alphabetical sequence.
 */
using System;

public static class LuaBinder
{
	public static void Bind(IntPtr L)
	{
		// Entries are sorted by wrap class name, ignoring case, not by inheritance: UITweenColorWrap
		// is registered before UITweenWrap. New entries go at their sorted place.
		AudioManagerWrap.Register(L);
		AudioSourceAgentWrap.Register(L);
		BezierWrap.Register(L);
		BuildingTimeModWrap.Register(L);
		BulletWrap.Register(L);
		CharacterWrap.Register(L);
		CityBoardWrap.Register(L);
		CityBuildingHeadWrap.Register(L);
		// CityWrap follows CityBuildingHeadWrap because B sorts before W.
		CityWrap.Register(L);
		ComponentWrap.Register(L);
		ConstWrap.Register(L);
		FightAnimeControllerWrap.Register(L);
		FightCharacterWrap.Register(L);
		FightLegionWrap.Register(L);
		FightStageWrap.Register(L);
		FileUtilWrap.Register(L);
		// Lowercase names sort among their neighbours, so fruitWrap follows FileUtilWrap.
		fruitWrap.Register(L);
		// GameManagerWrap precedes GUIUtilityWrap: with case ignored, "ga" sorts before "gu".
		GameManagerWrap.Register(L);
		GUIUtilityWrap.Register(L);
		HomeStageWrap.Register(L);
		ImageScreenBlurWrap.Register(L);
		LegionWrap.Register(L);
		LocalizationWrap.Register(L);
		// LocalNPCWrap follows LocalizationWrap since "locali" sorts before "localn".
		LocalNPCWrap.Register(L);
		LuaDelegateWrap.Register(L);
		// R2SDKWrap precedes RecUtilWrap because the digit 2 sorts before the letter e.
		R2SDKWrap.Register(L);
		RecUtilWrap.Register(L);
		ResourceManagerWrap.Register(L);
		ResourceModWrap.Register(L);
		ScenceManagerWrap.Register(L);
		ScreenBlurWrap.Register(L);
		// SDKHelperWrap follows ScreenBlurWrap: ignoring case, "sc" comes before "sd".
		SDKHelperWrap.Register(L);
		ShowPingWrap.Register(L);
		SplusSDKWrap.Register(L);
		TableUtilWrap.Register(L);
		TextGeneratorWrap.Register(L);
		TransformWrap.Register(L);
		UIAsyncImageDownloadWrap.Register(L);
		UIRichTextWrap.Register(L);
		// UIRichText_RichContentTypeWrap precedes UIRichText_RichContentWrap because T sorts
		// before W.
		UIRichText_RichContentTypeWrap.Register(L);
		UIRichText_RichContentWrap.Register(L);
		UITweenColorWrap.Register(L);
		UITweenFadeWrap.Register(L);
		UITweenLocalPositionWrap.Register(L);
		UITweenPositionWrap.Register(L);
		UITweenRectPositionWrap.Register(L);
		UITweenScaleWrap.Register(L);
		UITweenSizeDeltaWrap.Register(L);
		UITweenWrap.Register(L);
		VoiceManagerWrap.Register(L);
		WorldMapThumbCameraWrap.Register(L);
	}
}
