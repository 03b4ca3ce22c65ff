// This file is auto-generated. Modifications will be lost!
//
// See https://github.com/playgameservices/play-games-plugin-for-unity
// for more information.
using System;

/** \brief Resource IDs for GPGS(internal use). Do not use in game code.
 */
public static class GPGSIds
{
    /// <summary>
    /// Each member is a compile-time constant string, so C# copies its value into every place that
    /// reads it; after a value changes, every assembly that uses it must be rebuilt before it sees
    /// the new one.
    /// </summary>
    public const string achievement_mummy_recruited = "PLACEHOLDER_ACHIEVEMENT_MUMMY_RECRUITED";
    /// <summary>
    /// Names starting with leaderboard_ mark leaderboard ids and names starting with achievement_
    /// mark achievement ids; both kinds sit mixed in one flat class in no sorted order, so an id
    /// has to be found by its name.
    /// </summary>
    public const string leaderboard_highest_forest_level = "PLACEHOLDER_LEADERBOARD_HIGHEST_FOREST_LEVEL";
    public const string leaderboard_total_time_played = "PLACEHOLDER_LEADERBOARD_TOTAL_TIME_PLAYED";
    public const string achievement_mystic_recruited = "PLACEHOLDER_ACHIEVEMENT_MYSTIC_RECRUITED";
    public const string achievement_battle_walker_recruited = "PLACEHOLDER_ACHIEVEMENT_BATTLE_WALKER_RECRUITED";
    public const string achievement_medic_recruited = "PLACEHOLDER_ACHIEVEMENT_MEDIC_RECRUITED";
    public const string achievement_jester_recruited = "PLACEHOLDER_ACHIEVEMENT_JESTER_RECRUITED";
    public const string achievement_vampire_recruited = "PLACEHOLDER_ACHIEVEMENT_VAMPIRE_RECRUITED";
    public const string achievement_legionnaire_recruited = "PLACEHOLDER_ACHIEVEMENT_LEGIONNAIRE_RECRUITED";
    public const string achievement_red_dragon_recruited = "PLACEHOLDER_ACHIEVEMENT_RED_DRAGON_RECRUITED";
    public const string achievement_fire_dancer_recruited = "PLACEHOLDER_ACHIEVEMENT_FIRE_DANCER_RECRUITED";
    public const string achievement_monk_recruited = "PLACEHOLDER_ACHIEVEMENT_MONK_RECRUITED";
    public const string achievement_berserker_recruited = "PLACEHOLDER_ACHIEVEMENT_BERSERKER_RECRUITED";
    public const string leaderboard_highest_factory_level = "PLACEHOLDER_LEADERBOARD_HIGHEST_FACTORY_LEVEL";
    public const string achievement_laser_drone_recruited = "PLACEHOLDER_ACHIEVEMENT_LASER_DRONE_RECRUITED";
    public const string achievement_butterfly_recruited = "PLACEHOLDER_ACHIEVEMENT_BUTTERFLY_RECRUITED";
    public const string achievement_heavy_knight_recruited = "PLACEHOLDER_ACHIEVEMENT_HEAVY_KNIGHT_RECRUITED";
    public const string achievement_giant_spider_recruited = "PLACEHOLDER_ACHIEVEMENT_GIANT_SPIDER_RECRUITED";
    public const string achievement_blood_knight_recruited = "PLACEHOLDER_ACHIEVEMENT_BLOOD_KNIGHT_RECRUITED";
    public const string achievement_ethereal_dragon_recruited = "PLACEHOLDER_ACHIEVEMENT_ETHEREAL_DRAGON_RECRUITED";
    public const string achievement_druidess_recruited = "PLACEHOLDER_ACHIEVEMENT_DRUIDESS_RECRUITED";
    public const string achievement_toad_recruited = "PLACEHOLDER_ACHIEVEMENT_TOAD_RECRUITED";
    public const string achievement_dark_mage_recruited = "PLACEHOLDER_ACHIEVEMENT_DARK_MAGE_RECRUITED";
    public const string achievement_soldier_recruited = "PLACEHOLDER_ACHIEVEMENT_SOLDIER_RECRUITED";
    public const string achievement_boar_recruited = "PLACEHOLDER_ACHIEVEMENT_BOAR_RECRUITED";
    public const string achievement_lieutenant_recruited = "PLACEHOLDER_ACHIEVEMENT_LIEUTENANT_RECRUITED";
    public const string achievement_cockatrice_recruited = "PLACEHOLDER_ACHIEVEMENT_COCKATRICE_RECRUITED";
    public const string achievement_lich_recruite = "PLACEHOLDER_ACHIEVEMENT_LICH_RECRUITE";
    public const string achievement_overmind_recruited = "PLACEHOLDER_ACHIEVEMENT_OVERMIND_RECRUITED";
    public const string achievement_tank_recruited = "PLACEHOLDER_ACHIEVEMENT_TANK_RECRUITED";
    public const string achievement_wolf_recruited = "PLACEHOLDER_ACHIEVEMENT_WOLF_RECRUITED";
    public const string achievement_dragon_of_light_recruited = "PLACEHOLDER_ACHIEVEMENT_DRAGON_OF_LIGHT_RECRUITED";
    public const string achievement_cobra_recruited = "PLACEHOLDER_ACHIEVEMENT_COBRA_RECRUITED";
    public const string achievement_cyborg_recruited = "PLACEHOLDER_ACHIEVEMENT_CYBORG_RECRUITED";
    /// <summary>
    /// package_name is the only member whose name carries neither the achievement_ nor the
    /// leaderboard_ prefix.
    /// </summary>
    public const string package_name = "com.SysaRen.WizardsWheel";
    public const string achievement_shroomer_recruited = "PLACEHOLDER_ACHIEVEMENT_SHROOMER_RECRUITED";
    public const string leaderboard_highest_magic_realm_level = "PLACEHOLDER_LEADERBOARD_HIGHEST_MAGIC_REALM_LEVEL";
    public const string leaderboard_daily_dungeon_high_level = "PLACEHOLDER_LEADERBOARD_DAILY_DUNGEON_HIGH_LEVEL";
    public const string leaderboard_highest_graveyard_level = "PLACEHOLDER_LEADERBOARD_HIGHEST_GRAVEYARD_LEVEL";
    public const string achievement_thief_recruited = "PLACEHOLDER_ACHIEVEMENT_THIEF_RECRUITED";
    public const string leaderboard_dimensions_saved = "PLACEHOLDER_LEADERBOARD_DIMENSIONS_SAVED";
    public const string achievement_arctic_wolf_recruited = "PLACEHOLDER_ACHIEVEMENT_ARCTIC_WOLF_RECRUITED";
    public const string leaderboard_highest_damage_dealt = "PLACEHOLDER_LEADERBOARD_HIGHEST_DAMAGE_DEALT";
    public const string achievement_supply_bot_recruited = "PLACEHOLDER_ACHIEVEMENT_SUPPLY_BOT_RECRUITED";
    public const string achievement_dimensional_wizard_recruited = "PLACEHOLDER_ACHIEVEMENT_DIMENSIONAL_WIZARD_RECRUITED";
    public const string achievement_werewolf_recruited = "PLACEHOLDER_ACHIEVEMENT_WEREWOLF_RECRUITED";
    public const string achievement_unicorn_recruited = "PLACEHOLDER_ACHIEVEMENT_UNICORN_RECRUITED";
    public const string achievement_samurai_recruited = "PLACEHOLDER_ACHIEVEMENT_SAMURAI_RECRUITED";
    public const string achievement_hydra_recruited = "PLACEHOLDER_ACHIEVEMENT_HYDRA_RECRUITED";
    public const string achievement_treasure_hunter_recruited = "PLACEHOLDER_ACHIEVEMENT_TREASURE_HUNTER_RECRUITED";
    public const string achievement_zombie_recruited = "PLACEHOLDER_ACHIEVEMENT_ZOMBIE_RECRUITED";
    public const string achievement_wind_mage_recruited = "PLACEHOLDER_ACHIEVEMENT_WIND_MAGE_RECRUITED";
    public const string leaderboard_total_time_warps = "PLACEHOLDER_LEADERBOARD_TOTAL_TIME_WARPS";
    /// <summary>
    /// Along with achievement_lich_recruite, this is one of the achievement ids whose name does not
    /// end in _recruited.
    /// </summary>
    public const string achievement_dimension_conquered = "PLACEHOLDER_ACHIEVEMENT_DIMENSION_CONQUERED";
    public const string achievement_ghost_recruited = "PLACEHOLDER_ACHIEVEMENT_GHOST_RECRUITED";
    public const string achievement_dragon_of_darkness_recruited = "PLACEHOLDER_ACHIEVEMENT_DRAGON_OF_DARKNESS_RECRUITED";
    public const string achievement_gadgeteer_recruited = "PLACEHOLDER_ACHIEVEMENT_GADGETEER_RECRUITED";
    public const string achievement_metal_dragon_recruited = "PLACEHOLDER_ACHIEVEMENT_METAL_DRAGON_RECRUITED";
    public const string achievement_beholder_recruited = "PLACEHOLDER_ACHIEVEMENT_BEHOLDER_RECRUITED";
    public const string achievement_bear_recruited = "PLACEHOLDER_ACHIEVEMENT_BEAR_RECRUITED";
    public const string achievement_green_dragon_recruited = "PLACEHOLDER_ACHIEVEMENT_GREEN_DRAGON_RECRUITED";
    public const string leaderboard_highest_volcano_level = "PLACEHOLDER_LEADERBOARD_HIGHEST_VOLCANO_LEVEL";
    public const string achievement_charmer_recruited = "PLACEHOLDER_ACHIEVEMENT_CHARMER_RECRUITED";
    public const string achievement_skeleton_recruited = "PLACEHOLDER_ACHIEVEMENT_SKELETON_RECRUITED";
    public const string achievement_lion_recruited = "PLACEHOLDER_ACHIEVEMENT_LION_RECRUITED";
    public const string leaderboard_most_gp_won = "PLACEHOLDER_LEADERBOARD_MOST_GP_WON";
}

/** \brief Interface for result objects.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    /// <summary>
    /// ResultCallback below constrains its type parameter to this interface, so every payload
    /// handed to a callback can be asked for its Status through getStatus before any other data is
    /// read.
    /// </summary>
    public interface Result
    {
        Com.Google.Android.Gms.Common.Api.Status getStatus();
    }
}
/** \brief A delegate for InvitationReceived event handling.
 *
 * When registered, is called when an invitation arrives.
 */
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The handler gets the invitation together with the shouldAutoAccept flag and returns nothing,
    /// so any reply to the invitation has to be made from inside the handler itself.
    /// </summary>
    public delegate void InvitationReceivedDelegate(
    GooglePlayGames.BasicApi.Multiplayer.Invitation invitation,
    bool shouldAutoAccept);
}
namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats
    {
        /// <summary>
        /// The stats are not returned directly: the method hands back a PendingResult typed with
        /// Stats_LoadPlayerStatsResultObject, and the loaded stats are reached through that object.
        /// </summary>
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject>
        loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1,
            bool arg_bool_2);
    }
}
/** \brief A progress reporting callback.
 *
 * @param id achievement id to report progress towards.
 * @param progress the progress value.
 * @param callback to be called with boolean status value.
 */
namespace GooglePlayGames
{
    /// <summary>
    /// Progress is a double, and completion is reported through the callback's bool, not a return
    /// value, so a caller cannot assume the report has finished when the delegate returns.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
namespace Com.Google.Android.Gms.Common.Api
{
    /** \brief Result callback interface.
     *
     * Implement this interface and pass it to an asynchronous method to receive
     * a call when an operation completes.
     *
     * \see Com.Google.Android.Gms.Common.Api.Status
     * \see Com.Google.Android.Gms.Common.Api.Result
     */
    public interface ResultCallback<R> where R : Result
    {
        /// <summary>
        /// onResult receives R, the concrete result type fixed by the implementing class, so the
        /// handler needs no cast down from Result.
        /// </summary>
        void onResult(R arg_Result_1);
    }
}
namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// Because it extends Result, an instance carries both getStatus and getPlayerStats, which lets
    /// it satisfy the R : Result constraint of ResultCallback.
    /// </summary>
    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
    {
        PlayerStats getPlayerStats();
    }
}

/** \brief Leaderboard Collection values for use in score leaderboard display.
 */
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// No member has the value 0, so a field of this type that was never assigned holds 0, which
    /// matches neither Public nor Social.
    /// </summary>
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2
    }
}
/** \brief Data source enumeration.
 */
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// ReadCacheOrNetwork is 0, so it is also the value of any DataSource variable that was never
    /// assigned.
    /// </summary>
    public enum DataSource
    {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly    = 1
    }
	/// <summary>
	/// The numbers are Android's Gravity constants, and C# allows | on enum values, so TOP |
	/// CENTER_HORIZONTAL yields 49, a value with no name of its own. LEFT (3) and RIGHT (5) both
	/// include bit 1, so testing a value with &amp; 1 cannot tell horizontal centring apart from
	/// LEFT or RIGHT.
	/// </summary>
	public enum Gravity
	{
		TOP = 48,
		BOTTOM = 80,
		LEFT = 3,
		RIGHT = 5,
		CENTER_HORIZONTAL = 1
	}
}

namespace GooglePlayGames
{
    /// <summary>
    /// Internal contract for a platform client: reading player stats, placing popups, turning a
    /// client configuration into a platform configuration and creating a token client.
    /// </summary>
    internal interface IClientImpl
    {
        /// <summary>
        /// Results come back through the callback as a status code paired with the stats, not as a
        /// return value; apiClientPtr is a raw native handle passed as an IntPtr, not a managed
        /// object.
        /// </summary>
        void GetPlayerStats(System.IntPtr apiClientPtr,
                        System.Action<GooglePlayGames.BasicApi.CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats>
                        callback);

        /// <summary>
        /// The parameter has the Gravity enum type, so combined values such as 49 can be passed as
        /// well as the named members.
        /// </summary>
        void SetGravityForPopups(System.IntPtr apiClient, GooglePlayGames.BasicApi.Gravity gravity);
        
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(GooglePlayGames.BasicApi.PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);
    }
}
