-- The game's Lua entry in its plainest form: the global functions C# calls, the SDK handlers,
-- and the way into the city.

local function report(name, ...)
	local args = {}
	for i = 1, select("#", ...) do
		args[#args + 1] = tostring((select(i, ...)))
	end
	print("[Lua] " .. name .. "(" .. table.concat(args, ", ") .. ")")
end

-- Seconds left as H:MM:SS.
function timeFormat(seconds)
	seconds = math.floor(seconds)
	return string.format("%d:%02d:%02d", seconds // 3600, seconds % 3600 // 60, seconds % 60)
end

-- A number with thousands separators, or plain when unformat is set.
function numFormat(num, unformat)
	local text = tostring(math.floor(num))
	if unformat then
		return text
	end
	local formatted = text:reverse():gsub("(%d%d%d)", "%1,"):reverse()
	return (formatted:gsub("^(-?),", "%1"))
end

function buildingSetTime(index, left, total) report("buildingSetTime", index, left, total) end
function buildingSetTransfrom(id, transform) report("buildingSetTransfrom", id, transform) end
function buildingSelect(transform) report("buildingSelect", transform) end
function buildingHeadAction(index) report("buildingHeadAction", index) end
function LoaclNPCTouch(id) report("LoaclNPCTouch", id) end
function photoCustomHead(path) report("photoCustomHead", path) end
function ping(state) report("ping", state) end
function gameManagerPlayVoice(url) report("gameManagerPlayVoice", url) end
function gameManagerStopVoice(url) report("gameManagerStopVoice", url) end
function UpLoadProgress(fileName, progress) report("UpLoadProgress", fileName, progress) end
function UpLoad(fileName, ok, response) report("UpLoad", fileName, ok, response) end

-- Handlers the SDK bridges call by name; each reports what it got.
local function handlers(tableName, names)
	local t = {}
	for _, name in ipairs(names) do
		t[name] = function(msg) report(tableName .. "." .. name, msg) end
	end
	return t
end

OBRANOR = handlers("OBRANOR", {
	"OnLoginSuccess", "OnLoginFailed", "OnReloginSuccess", "OnReloginFailed", "OnBindFBSuccess", "OnBindFBFailed",
	"OnBindGoogleSuccess", "OnBindGoogleFailed", "OnSwitchFBSuccess", "OnSwitchFBFailed",
	"OnSwitchGoogleSuccess", "OnSwitchGoogleFailed", "OnPaySuccess", "OnPayFailed",
	"OnUnBindSuccess", "OnUnBindFailed", "OnFBShareSuccess", "OnFBShareFailed",
	"OnLoginWithNewTempInGameSuccess", "OnLoginWithNewTempInGameFailed",
})

Splus = handlers("Splus", {
	"OnSDKInit", "OnSDKInitSuccess", "OnSDKInitFailed", "OnLoginSuccess", "OnLoginFailed",
	"OnPaySuccess", "OnPayFailed", "OnLogout",
})

fruit.scenceManager:Change("city")
fruit.gameManager:OnInited()
