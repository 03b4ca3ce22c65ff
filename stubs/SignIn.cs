// Stand-ins for the games sign-in service, not the real one: the empty types that the service's
// generated interfaces in src/Com/Google/Android/Gms/Common/Api/ids.xml.cs name. Nothing calls them.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}

	public class PendingResult<R>
	{
	}

	public class GoogleApiClient
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject
	{
	}

	public class PlayerStats
	{
	}
}

namespace GooglePlayGames
{
	public interface TokenClient
	{
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayerStats
	{
	}

	public enum CommonStatusCodes
	{
	}

	public class PlayGamesClientConfiguration
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}
}
