/*
 * Keeps the game's settings and progress in public static fields that last for the whole run:
 * player upgrade tiers, shop prices, purchase product ids and amounts, and starting stats with
 * per-step increases for enemy units on each map. OnAwake fills in built-in defaults the first
 * time it runs and ends by calling SetLevels, which picks the tier value for each upgrade level
 * and stores it in the matching _current field. SetVars then overwrites many of the same fields
 * from a server JSON document, so it has to run after OnAwake, and SetLevels has to run again
 * afterwards before new tiers take effect. StartGame puts current health back to its default, and
 * UpdateTime reads the clock in ticks. All fields are public and no lock guards them, so any class
 * can change them at any time.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;



/// <summary>
/// Static settings store: every field lives for the whole app domain, so values survive scene loads
/// and stay until OnAwake or SetVars overwrite them.
/// </summary>
public static class Global{

	/// <summary>
	/// Starts at 0. Neither OnAwake nor SetVars touches it, so it keeps whatever value other code
	/// gives it until the app domain ends.
	/// </summary>
	public static int currentXP = 0;
	/// <summary>
	/// Starts at 0, which is a valid index into xpLevels and reads the first threshold, 50. With
	/// currentLevel 3 the lookup gives 160. Neither OnAwake nor SetVars resets it.
	/// </summary>
	public static int currentLevel = 0;
	/// <summary>
	/// Thirty thresholds, so valid indexes run 0 to 29. Any lookup by currentLevel must stay inside
	/// that range.
	/// </summary>
	public static int[] xpLevels = new int[] {50,80,120,160,200,
												240,300,400,550,700,
												950,1200,1500,1800,2200,
												3000,3600,4500,6000,7800,
												9800,12000,15000,18000,22000,
												25000,28500,30000,34000,38000};
	
	/// <summary>
	/// Counter starting at 0. No method in this class reads, increments or resets it, so its value
	/// carries across scene loads.
	/// </summary>
	public static int ballsFired = 0;
	
	/// <summary>
	/// Starts as "mainmenu". Neither OnAwake nor SetVars writes it, so after the first assignment
	/// it holds whatever screen name was stored last.
	/// </summary>
	public static string currentScreen = "mainmenu";
	
	/// <summary>
	/// Starts false. No method in this class changes it.
	/// </summary>
	public static bool isInGame = false;
    /// <summary>
    /// The dictionary is created once during static initialisation. No method here clears or
    /// replaces it, so any entries added to it stay for the rest of the run.
    /// </summary>
    public static Dictionary<string, string> testDict = new Dictionary<string, string>(); 
	
	/// <summary>
	/// Starts empty. Nothing in the game assigns it.
	/// </summary>
	public static string secretKey = string.Empty;

    /// <summary>
    /// Starts false. No method in this class changes it.
    /// </summary>
    public static bool gamePause = false;
    /// <summary>
    /// Starts false. The only write in this class is in OnAwake, and that write stores false, so
    /// nothing here ever turns it on.
    /// </summary>
    public static bool showTouchArea = false;

    /// <summary>
    /// Default control scheme name. It is not changed anywhere in this class.
    /// </summary>
    public static string controltype = "circle";

    /// <summary>
    /// Guards the one-time default setup in OnAwake. Nothing sets it back to false, so
    /// the defaults are applied at most once per run.
    /// </summary>
    private static bool isAwake = false;

    // Base Defence level
    public static float player_total_health_default = 0;
    /// <summary>
    /// OnAwake sets 100 and SetVars can replace it. SetLevels copies it into
    /// player_explosion_damage_current when player_cannon_damage_level is 0.
    /// </summary>
    public static float player_explosion_damage_default = 0;
    /// <summary>
    /// OnAwake sets 10 and SetVars can replace it. It is the radius SetLevels picks when
    /// player_explosion_radius_level is 0.
    /// </summary>
    public static float player_explosion_radius_default = 0;
    /// <summary>
    /// OnAwake sets 1.0. SetVars reads no ROF key, so this value and the four ROF tiers below keep
    /// their OnAwake values for the whole run.
    /// </summary>
    public static float player_ROF_default = 0;
    /// <summary>
    /// OnAwake sets 1.0 and SetVars can replace it. SetLevels picks it when
    /// player_defence_reduction_level is 0.
    /// </summary>
    public static float player_defence_default = 0;

    /// <summary>
    /// Values in effect now. For damage, radius, ROF and defence they are only correct after
    /// SetLevels has run for the current upgrade levels.
    /// </summary>
    public static float player_total_health_current = 0;
    /// <summary>
    /// In this class it is written only by SetLevels. After SetVars changes the tier fields, this
    /// value still holds the old tier until SetLevels runs again.
    /// </summary>
    public static float player_explosion_damage_current = 0;
    /// <summary>
    /// Written only by SetLevels in this class, from player_explosion_radius_level. With the
    /// OnAwake data it is 10 at level 0 and 18 at level 4.
    /// </summary>
    public static float player_explosion_radius_current = 0;
    /// <summary>
    /// Written only by SetLevels in this class. Since SetVars never touches ROF data, this is
    /// always one of 1.0, 0.9, 0.8, 0.7 or 0.6 once SetLevels has run with a level from 0 to 4.
    /// </summary>
    public static float player_ROF_current = 0;
    /// <summary>
    /// Written only by SetLevels in this class, chosen by player_defence_reduction_level.
    /// </summary>
    public static float player_defence_current = 0;


    /// <summary>
    /// Stat values for upgrade levels 1 to 4. They are absolute values, not deltas added to the
    /// default: for example, health level 1 is 3300, not 3000 + 3300.
    /// </summary>
    public static float player_total_health_inc_one = 0;
    /// <summary>
    /// OnAwake sets 3600, 3900 and 4200 for tiers two to four, each 300 above the one before it.
    /// SetVars can replace all four health tiers.
    /// </summary>
    public static float player_total_health_inc_two = 0;
    public static float player_total_health_inc_three = 0;
    public static float player_total_health_inc_four = 0;

    /// <summary>
    /// OnAwake sets 125, 150, 175 and 200 for tiers one to four, so tier four doubles the level-0
    /// damage of 100. SetLevels reads these when player_cannon_damage_level is 1 to 4.
    /// </summary>
    public static float player_explosion_damage_inc_one = 0;
    public static float player_explosion_damage_inc_two = 0;
    public static float player_explosion_damage_inc_three = 0;
    public static float player_explosion_damage_inc_four = 0;

    /// <summary>
    /// OnAwake sets 12, 14, 16 and 18, two more per tier. At tier four the radius is 1.8 times the
    /// default of 10.
    /// </summary>
    public static float player_explosion_radius_inc_one = 0;
    public static float player_explosion_radius_inc_two = 0;
    public static float player_explosion_radius_inc_three = 0;
    public static float player_explosion_radius_inc_four = 0;

    /// <summary>
    /// OnAwake sets 0.9, 0.8, 0.7 and 0.6, one tenth lower per tier. SetVars has no keys for these.
    /// </summary>
    public static float player_ROF_inc_one = 0;
    public static float player_ROF_inc_two = 0;
    public static float player_ROF_inc_three = 0;
    public static float player_ROF_inc_four = 0;

    /// <summary>
    /// OnAwake sets 0.95, 0.9, 0.85 and 0.8. SetVars reads all four tiers, so server data can
    /// replace them.
    /// </summary>
    public static float player_defence_inc_one = 0;
    public static float player_defence_inc_two = 0;
    public static float player_defence_inc_three = 0;
    public static float player_defence_inc_four = 0;

    // Barracks
    public static int player_health_level = 0;
    /// <summary>
    /// Picks the defence tier in SetLevels. OnAwake sets it to 0 during its one-time setup, and
    /// SetVars does not read it.
    /// </summary>
    public static int player_defence_reduction_level = 0;
    /// <summary>
    /// Picks the damage tier in SetLevels. For example, level 3 gives
    /// player_explosion_damage_current = 175 with the OnAwake data.
    /// </summary>
    public static int player_cannon_damage_level = 0;
    /// <summary>
    /// Picks the ROF tier in SetLevels. For example, level 1 gives player_ROF_current = 0.9.
    /// </summary>
    public static int player_rof_level = 0;
    /// <summary>
    /// Picks the radius tier in SetLevels. For example, level 2 gives
    /// player_explosion_radius_current = 14 with the OnAwake data.
    /// </summary>
    public static int player_explosion_radius_level = 0;

    /// <summary>
    /// None of the gatling levels is read by SetLevels, reset by OnAwake or loaded by SetVars. They
    /// start at 0 and only change if other code assigns them.
    /// </summary>
    public static int player_gatling_defence_reduction_level = 0;
    public static int player_gatling_cannon_damage_level = 0;
    public static int player_gatling_rof_level = 0;
    /// <summary>
    /// Like the other fields without an initializer, this one starts at the type default of 0.
    /// </summary>
    public static int player_gatling_heat_level;


    /// <summary>
    /// OnAwake sets it to 0 during its one-time setup. SetVars does not read it.
    /// </summary>
    public static int player_health_pack_amount;
    /// <summary>
    /// OnAwake sets 250, and SetVars replaces it from the key "player_health_pack_gain".
    /// </summary>
    public static float player_health_pack_gain;

    /// <summary>
    /// OnAwake sets 5000 during its one-time setup. SetVars does not read it.
    /// </summary>
    public static int player_ammo_amount;
    /// <summary>
    /// No method in this class writes it, so it keeps the type default 0 until other code sets it.
    /// </summary>
    public static int player_gatling_ammo_amount;

    /// <summary>
    /// OnAwake sets it to 0 during its one-time setup.
    /// </summary>
    public static int player_mortar_amount;

    /// <summary>
    /// Stored as an int. OnAwake sets 0, and no method here sets any other value.
    /// </summary>
    public static int player_zoom_unlock;

    /// <summary>
    /// Earlier counts kept next to the live amounts. This class only declares them.
    /// </summary>
    public static int player_prev_ammo_amount;
    public static int player_prev_gatling_ammo_amount;
    public static int player_prev_health_pack_amount;
    public static int player_prev_mortar_amount;

    /// <summary>
    /// Neither OnAwake nor SetVars touches the coin or diamond balances. Both start at the type
    /// default 0.
    /// </summary>
    public static int player_cannon_coins;
    public static int player_diamonds;
   
    //ShopManger
    // Defence Levels
    public static int defence_level_cost_one;
    public static int defence_level_cost_two;
    public static int defence_level_cost_three;
    public static int defence_level_cost_four;

    /// <summary>
    /// Neither OnAwake nor SetVars assigns any diamond cost, so all of these fields stay at 0.
    /// </summary>
    public static int defence_level_diamond_cost_one;
    public static int defence_level_diamond_cost_two;
    public static int defence_level_diamond_cost_three;
    public static int defence_level_diamond_cost_four;
    
    /// <summary>
    /// OnAwake gives the cannon tiers the same 200, 400, 750 and 1250 as the defence tiers.
    /// </summary>
    public static int cannon_level_cost_one;
    public static int cannon_level_cost_two;
    public static int cannon_level_cost_three;
    public static int cannon_level_cost_four;

    /// <summary>
    /// Never assigned in this class, so these fields stay 0.
    /// </summary>
    public static int cannon_level_diamond_cost_one;
    public static int cannon_level_diamond_cost_two;
    public static int cannon_level_diamond_cost_three;
    public static int cannon_level_diamond_cost_four;

    /// <summary>
    /// Same four prices as the other upgrade lines, set once by OnAwake.
    /// </summary>
    public static int rof_level_cost_one;
    public static int rof_level_cost_two;
    public static int rof_level_cost_three;
    public static int rof_level_cost_four;

    /// <summary>
    /// Never assigned in this class, so these fields stay 0.
    /// </summary>
    public static int rof_level_diamond_cost_one;
    public static int rof_level_diamond_cost_two;
    public static int rof_level_diamond_cost_three;
    public static int rof_level_diamond_cost_four;

    /// <summary>
    /// Radius upgrade prices, set by OnAwake to the shared 200, 400, 750 and 1250.
    /// </summary>
    public static int exprad_level_cost_one;
    public static int exprad_level_cost_two;
    public static int exprad_level_cost_three;
    public static int exprad_level_cost_four;

    /// <summary>
    /// Never assigned in this class, so these fields stay 0.
    /// </summary>
    public static int exprad_level_diamond_cost_one;
    public static int exprad_level_diamond_cost_two;
    public static int exprad_level_diamond_cost_three;
    public static int exprad_level_diamond_cost_four;

    // Gatling Levels
    public static int ammo_cost;

    /// <summary>
    /// OnAwake and SetVars do not set any gatling price, either in coins or in diamonds, so every
    /// field from here to gatling_heat_level_diamond_cost_four stays 0.
    /// </summary>
    public static int gatling_defence_level_cost_one;
    public static int gatling_defence_level_cost_two;
    public static int gatling_defence_level_cost_three;
    public static int gatling_defence_level_cost_four;

    public static int gatling_defence_level_diamond_cost_one;
    public static int gatling_defence_level_diamond_cost_two;
    public static int gatling_defence_level_diamond_cost_three;
    public static int gatling_defence_level_diamond_cost_four;

    /// <summary>
    /// Like the other gatling prices, it has no initializer and is never assigned here.
    /// </summary>
    public static int gatling_cannon_level_cost_one;
    public static int gatling_cannon_level_cost_two;
    public static int gatling_cannon_level_cost_three;
    public static int gatling_cannon_level_cost_four;

    public static int gatling_cannon_level_diamond_cost_one;
    public static int gatling_cannon_level_diamond_cost_two;
    public static int gatling_cannon_level_diamond_cost_three;
    public static int gatling_cannon_level_diamond_cost_four;

    public static int gatling_rof_level_cost_one;
    public static int gatling_rof_level_cost_two;
    public static int gatling_rof_level_cost_three;
    public static int gatling_rof_level_cost_four;

    public static int gatling_rof_level_diamond_cost_one;
    public static int gatling_rof_level_diamond_cost_two;
    public static int gatling_rof_level_diamond_cost_three;
    public static int gatling_rof_level_diamond_cost_four;

    /// <summary>
    /// Heat prices go with player_gatling_heat_level, which is also never set in this class.
    /// </summary>
    public static int gatling_heat_level_cost_one;
    public static int gatling_heat_level_cost_two;
    public static int gatling_heat_level_cost_three;
    public static int gatling_heat_level_cost_four;

    public static int gatling_heat_level_diamond_cost_one;
    public static int gatling_heat_level_diamond_cost_two;
    public static int gatling_heat_level_diamond_cost_three;
    public static int gatling_heat_level_diamond_cost_four;

    /// <summary>
    /// Never assigned here, unlike ammo_cost, which OnAwake sets to 75.
    /// </summary>
    public static int gatling_ammo_cost;

    /// <summary>
    /// OnAwake sets 25, and mortar_cost and zoom_cost below get 50 and 250. SetVars does not read
    /// any of these three prices.
    /// </summary>
    public static int healthpack_cost;
    public static int mortar_cost;
    public static int zoom_cost;

    /// <summary>
    /// Starts false. No method in this class changes it.
    /// </summary>
    public static bool isPaid = false;

    /// <summary>
    /// Starts at 1, not 0.
    /// </summary>
    public static int userGroup = 1;
    /// <summary>
    /// The four purchase flags start false, and nothing in this class sets them.
    /// </summary>
    public static bool removeads = false;
    public static bool triplegains = false;
    public static bool extralevels = false;
    public static bool megapack = false;

    /// <summary>
    /// No method in this class derives the officer_current values from the per-map starting and
    /// increase fields, so they stay 0 unless other code assigns them.
    /// </summary>
    public static float officer_current_health = 0;
    public static float officer_current_damage = 0;
    public static float officer_current_walkspeed = 0;
    public static float officer_current_ROF = 0;

    /// <summary>
    /// Soldiers have a fifth stat, runspeed, which the per-map soldier fields also carry. These
    /// current values are never written here.
    /// </summary>
    public static float soldier_current_health = 0;
    public static float soldier_current_damage = 0;
    public static float soldier_current_walkspeed = 0;
    public static float soldier_current_ROF = 0;
    public static float soldier_current_runspeed = 0;

    /// <summary>
    /// Never written in this class.
    /// </summary>
    public static float cannon_current_health = 0;
    public static float cannon_current_damage = 0;
    public static float cannon_current_walkspeed = 0;
    public static float cannon_current_ROF = 0;

    /// <summary>
    /// The ship set adds droprate, matching the per-map ship fields. None of these is written here.
    /// </summary>
    public static float ship_current_health = 0;
    public static float ship_current_damage = 0;
    public static float ship_current_walkspeed = 0;
    public static float ship_current_ROF = 0;
    public static float ship_current_droprate = 0;

    /// <summary>
    /// Only health and walkspeed exist for boats, the same two stats that harb_boat and shark_boat
    /// define.
    /// </summary>
    public static float boat_current_health = 0;
    public static float boat_current_walkspeed = 0;

    /// <summary>
    /// Never written in this class.
    /// </summary>
    public static float cavalry_current_health = 0;
    public static float cavalry_current_damage = 0;
    public static float cavalry_current_walkspeed = 0;
    public static float cavalry_current_ROF = 0;

    /// <summary>
    /// Read from the server by SetVars under the key "totalWaves".
    /// </summary>
    public static int totalWaves = 500;


    /// <summary>
    /// Diamond amount for the iOS product named by iosSackdiamondsName. SetVars does not override
    /// either field.
    /// </summary>
    public static int iosSackDiaAmount = 300;
    /// <summary>
    /// Short product name with no prefix. Nothing in this class joins it to a bundle prefix.
    /// </summary>
    public static string iosSackdiamondsName = "sackdia";
    /// <summary>
    /// Not read by any method in this class. bundlePrefix is built from paidBundlePrefix, not from
    /// this field.
    /// </summary>
    public static string freeBundlePrefix = "com.calnotix.civilwarlite.";
    /// <summary>
    /// bundlePrefix copies this string once at static initialisation. Assigning a new value here
    /// later does not change bundlePrefix.
    /// </summary>
    public static string paidBundlePrefix = "com.calnotix.skirmish.";
    /// <summary>
    /// Not read by any method in this class.
    /// </summary>
    public static string gettyBundlePrefix = "com.quarozo.gettysburg.";
    /// <summary>
    /// Copies the value of paidBundlePrefix at static initialisation. Static field initializers run
    /// in textual order, so paidBundlePrefix must stay declared above this line. Otherwise this
    /// field would be null.
    /// </summary>
    public static string bundlePrefix = paidBundlePrefix;

    //Android
    public static string iapFirstPaymentName = "cd_coins_400u";
    /// <summary>
    /// The number in each id matches the amount in the same position below; for example,
    /// cd_coins_1000u goes with iapSecondPayAmount 1000. SetVars replaces names and amounts under
    /// separate keys, so keeping them matched depends on the server data.
    /// </summary>
    public static string iapSecondPaymentName = "cd_coins_1000u";
    public static string iapThirdPaymentName = "cd_coins_3000u";
    public static string iapFourthPaymentName = "cd_coins_10000u";
    public static string iapFifthPaymentName = "cd_coins_30000u";
    public static string iapSixthPaymentName = "cd_coins_100000u";

    /// <summary>
    /// Google ids carry the "m" suffix where the fields above carry "u". SetVars does not override
    /// these.
    /// </summary>
    public static string iapFirstPaymentNameGoogle = "cd_coins_400m";
    public static string iapSecondPaymentNameGoogle = "cd_coins_1000m";
    public static string iapThirdPaymentNameGoogle = "cd_coins_3000m";
    public static string iapFourthPaymentNameGoogle = "cd_coins_10000m";
    public static string iapFifthPaymentNameGoogle = "cd_coins_30000m";
    public static string iapSixthPaymentNameGoogle = "cd_coins_100000m";

    /// <summary>
    /// Coin amounts for the Android products, in the same order as the names above. SetVars can
    /// replace them.
    /// </summary>
    public static int iapFirstPayAmount = 400;
    public static int iapSecondPayAmount = 1000;
    public static int iapThirdPayAmount = 3000;
    public static int iapFourthPayAmount = 10000;
    public static int iapFifthPayAmount = 30000;
    /// <summary>
    /// The largest default, 100000, is well inside int range. In SetVars, int.Parse throws
    /// OverflowException for any value above 2147483647.
    /// </summary>
    public static int iapSixthPayAmount = 100000;

    //iOS 
    public static string iosFirstPaymentName = "coins400";
    /// <summary>
    /// SetVars replaces all six iOS ids from keys named like the fields.
    /// </summary>
    public static string iosSecondPaymentName = "coins1000";
    public static string iosThirdPaymentName = "coins3000";
    public static string iosFourthPaymentName = "coins10000";
    public static string iosFifthPaymentName = "coins30000";
    public static string iosSixthPaymentName = "coins100000";

    /// <summary>
    /// Display titles in the same order as the ids. SetVars replaces each one under its own
    /// iosXPaymentTitle key.
    /// </summary>
    public static string iosFirstPaymentTitle = "Sack";
    public static string iosSecondPaymentTitle = "saddlebag";
    public static string iosThirdPaymentTitle = "chest";
    public static string iosFourthPaymentTitle = "wagon";
    public static string iosFifthPaymentTitle = "stagecoach";
    public static string iosSixthPaymentTitle = "train";

    /// <summary>
    /// iOS grants twice the number in each product id: "coins400" gives 800, and "coins100000"
    /// gives 200000. SetVars can replace these amounts.
    /// </summary>
    public static int iosFirstPayAmount = 800;
    public static int iosSecondPayAmount = 2000;
    public static int iosThirdPayAmount = 6000;
    public static int iosFourthPayAmount = 20000;
    public static int iosFifthPayAmount = 60000;
    public static int iosSixthPayAmount = 200000;

    //Amazon stuff
    public static string amaFirstPaymentName = "am_coins_400";
    /// <summary>
    /// SetVars never reads Amazon keys, so the ids, titles and amounts here stay as declared for
    /// the whole run.
    /// </summary>
    public static string amaSecondPaymentName = "am_coins_1000";
    public static string amaThirdPaymentName = "am_coins_3000";
    public static string amaFourthPaymentName = "am_coins_10000";
    public static string amaFifthPaymentName = "am_coins_30000";
    public static string amaSixthPaymentName = "am_coins_100000";

    /// <summary>
    /// Same six titles as the iOS defaults.
    /// </summary>
    public static string amaFirstPaymentTitle = "Sack";
    public static string amaSecondPaymentTitle = "saddlebag";
    public static string amaThirdPaymentTitle = "chest";
    public static string amaFourthPaymentTitle = "wagon";
    public static string amaFifthPaymentTitle = "stagecoach";
    public static string amaSixthPaymentTitle = "train";

    /// <summary>
    /// Each amount equals the number in its id, so am_coins_400 gives 400, unlike the iOS amounts,
    /// which are doubled.
    /// </summary>
    public static int amaFirstPayAmount = 400;
    public static int amaSecondPayAmount = 1000;
    public static int amaThirdPayAmount = 3000;
    public static int amaFourthPayAmount = 10000;
    public static int amaFifthPayAmount = 30000;
    public static int amaSixthPayAmount = 100000;

    #region --Mines--
    // Mines Settings
    public static float mine_officer_starting_health = 0;
    public static float mine_officer_starting_damage = 0;
    public static float mine_officer_starting_walkspeed = 0;
    public static float mine_officer_starting_ROF = 0;

    /// <summary>
    /// OnAwake sets 0.05 for the officer health and damage increases and 0 for the walkspeed and
    /// ROF increases. The same pattern holds for soldier, cannon and cavalry.
    /// </summary>
    public static float mine_officer_health_increase = 0;
    public static float mine_officer_damage_increase = 0;
    public static float mine_officer_walkspeed_increase = 0;
    public static float mine_officer_ROF_increase = 0;

    /// <summary>
    /// OnAwake defaults: health 100, damage 5, walkspeed 1.9, ROF 1.0 and runspeed 3.5. Only Mines
    /// and Valley use 3.5; the other maps use 4.
    /// </summary>
    public static float mine_soldier_starting_health = 0;
    public static float mine_soldier_starting_damage = 0;
    public static float mine_soldier_starting_walkspeed = 0;
    public static float mine_soldier_starting_ROF = 0;
    public static float mine_soldier_starting_runspeed = 0;

    public static float mine_soldier_health_increase = 0;
    public static float mine_soldier_damage_increase = 0;
    public static float mine_soldier_walkspeed_increase = 0;
    public static float mine_soldier_ROF_increase = 0;
    public static float mine_soldier_runspeed_increase = 0;

    /// <summary>
    /// OnAwake defaults: health 100, damage 100 and ROF 10, the highest ROF default among the units
    /// on this map.
    /// </summary>
    public static float mine_cannon_starting_health = 0;
    public static float mine_cannon_starting_damage = 0;
    public static float mine_cannon_starting_walkspeed = 0;
    public static float mine_cannon_starting_ROF = 0;

    public static float mine_cannon_health_increase = 0;
    public static float mine_cannon_damage_increase = 0;
    public static float mine_cannon_walkspeed_increase = 0;
    public static float mine_cannon_ROF_increase = 0;

    /// <summary>
    /// OnAwake defaults: health 100, damage 50, walkspeed 6 and ROF 0. The walkspeed is more than
    /// three times the 1.9 of officers and soldiers.
    /// </summary>
    public static float mine_cavalry_starting_health = 0;
    public static float mine_cavalry_starting_damage = 0;
    public static float mine_cavalry_starting_walkspeed = 0;
    public static float mine_cavalry_starting_ROF = 0;

    public static float mine_cavalry_health_increase = 0;
    public static float mine_cavalry_damage_increase = 0;
    public static float mine_cavalry_walkspeed_increase = 0;
    public static float mine_cavalry_ROF_increase = 0;

    /// <summary>
    /// OnAwake does not set the ship fields for this map, and SetVars does not read them, so they
    /// stay 0.
    /// </summary>
    public static float mine_ship_starting_health = 0;
    public static float mine_ship_health_increase = 0;

    public static float mine_ship_starting_damage = 0;
    public static float mine_ship_damage_increase = 0;

    public static float mine_ship_starting_walkspeed = 0;
    public static float mine_ship_walkspeed_increase = 0;

    public static float mine_ship_starting_ROF = 0;
    public static float mine_ship_ROF_increase = 0;

    public static float mine_ship_starting_droprate = 0;
    public static float mine_ship_droprate_increase = 0;

    #endregion

    #region --Valley--
    // Valley Settings
    public static float valley_officer_starting_health = 0;
    public static float valley_officer_starting_damage = 0;
    public static float valley_officer_starting_walkspeed = 0;
    public static float valley_officer_starting_ROF = 0;

    public static float valley_officer_health_increase = 0;
    public static float valley_officer_damage_increase = 0;
    public static float valley_officer_walkspeed_increase = 0;
    public static float valley_officer_ROF_increase = 0;

    public static float valley_soldier_starting_health = 0;
    public static float valley_soldier_starting_damage = 0;
    public static float valley_soldier_starting_walkspeed = 0;
    public static float valley_soldier_starting_ROF = 0;
    public static float valley_soldier_starting_runspeed = 0;

    public static float valley_soldier_health_increase = 0;
    public static float valley_soldier_damage_increase = 0;
    public static float valley_soldier_walkspeed_increase = 0;
    public static float valley_soldier_ROF_increase = 0;
    public static float valley_soldier_runspeed_increase = 0;

    public static float valley_cannon_starting_health = 0;
    public static float valley_cannon_starting_damage = 0;
    public static float valley_cannon_starting_walkspeed = 0;
    public static float valley_cannon_starting_ROF = 0;

    public static float valley_cannon_health_increase = 0;
    public static float valley_cannon_damage_increase = 0;
    public static float valley_cannon_walkspeed_increase = 0;
    public static float valley_cannon_ROF_increase = 0;

    public static float valley_cavalry_starting_health = 0;
    public static float valley_cavalry_starting_damage = 0;
    public static float valley_cavalry_starting_walkspeed = 0;
    public static float valley_cavalry_starting_ROF = 0;

    public static float valley_cavalry_health_increase = 0;
    public static float valley_cavalry_damage_increase = 0;
    public static float valley_cavalry_walkspeed_increase = 0;
    public static float valley_cavalry_ROF_increase = 0;

    /// <summary>
    /// Like the Mines ship fields, these are not set by OnAwake and not read by SetVars, so they
    /// stay 0.
    /// </summary>
    public static float valley_ship_starting_health = 0;
    public static float valley_ship_health_increase = 0;

    public static float valley_ship_starting_damage = 0;
    public static float valley_ship_damage_increase = 0;

    public static float valley_ship_starting_walkspeed = 0;
    public static float valley_ship_walkspeed_increase = 0;

    public static float valley_ship_starting_ROF = 0;
    public static float valley_ship_ROF_increase = 0;

    public static float valley_ship_starting_droprate = 0;
    public static float valley_ship_droprate_increase = 0;
    #endregion

    #region --Crossim--
    // Cross City Settings
    public static float cross_officer_starting_health = 0;
    public static float cross_officer_starting_damage = 0;
    public static float cross_officer_starting_walkspeed = 0;
    public static float cross_officer_starting_ROF = 0;

    public static float cross_officer_health_increase = 0;
    public static float cross_officer_damage_increase = 0;
    public static float cross_officer_walkspeed_increase = 0;
    public static float cross_officer_ROF_increase = 0;

    public static float cross_soldier_starting_health = 0;
    public static float cross_soldier_starting_damage = 0;
    public static float cross_soldier_starting_walkspeed = 0;
    public static float cross_soldier_starting_ROF = 0;
    public static float cross_soldier_starting_runspeed = 0;

    public static float cross_soldier_health_increase = 0;
    public static float cross_soldier_damage_increase = 0;
    public static float cross_soldier_walkspeed_increase = 0;
    public static float cross_soldier_ROF_increase = 0;
    public static float cross_soldier_runspeed_increase = 0;

    public static float cross_cannon_starting_health = 0;
    public static float cross_cannon_starting_damage = 0;
    public static float cross_cannon_starting_walkspeed = 0;
    public static float cross_cannon_starting_ROF = 0;

    public static float cross_cannon_health_increase = 0;
    public static float cross_cannon_damage_increase = 0;
    public static float cross_cannon_walkspeed_increase = 0;
    public static float cross_cannon_ROF_increase = 0;

    public static float cross_cavalry_starting_health = 0;
    public static float cross_cavalry_starting_damage = 0;
    public static float cross_cavalry_starting_walkspeed = 0;
    public static float cross_cavalry_starting_ROF = 0;

    public static float cross_cavalry_health_increase = 0;
    public static float cross_cavalry_damage_increase = 0;
    public static float cross_cavalry_walkspeed_increase = 0;
    public static float cross_cavalry_ROF_increase = 0;

    /// <summary>
    /// OnAwake sets none of these, and SetVars reads no cross_ship key, so all ten stay 0.
    /// </summary>
    public static float cross_ship_starting_health = 0;
    public static float cross_ship_starting_damage = 0;
    public static float cross_ship_starting_walkspeed = 0;
    public static float cross_ship_starting_ROF = 0;
    public static float cross_ship_starting_droprate = 0;

    public static float cross_ship_health_increase = 0;
    public static float cross_ship_damage_increase = 0;
    public static float cross_ship_walkspeed_increase = 0;
    public static float cross_ship_ROF_increase = 0;
    public static float cross_ship_droprate_increase = 0;
    #endregion

    #region --Harbour--
    // Harbour Settings
    public static float harb_officer_starting_health = 0;
    public static float harb_officer_starting_damage = 0;
    public static float harb_officer_starting_walkspeed = 0;
    public static float harb_officer_starting_ROF = 0;

    public static float harb_officer_health_increase = 0;
    public static float harb_officer_damage_increase = 0;
    public static float harb_officer_walkspeed_increase = 0;
    public static float harb_officer_ROF_increase = 0;

    public static float harb_soldier_starting_health = 0;
    public static float harb_soldier_starting_damage = 0;
    public static float harb_soldier_starting_walkspeed = 0;
    public static float harb_soldier_starting_ROF = 0;
    public static float harb_soldier_starting_runspeed = 0;

    /// <summary>
    /// Harbour and Shark have boat stats in place of cavalry. OnAwake also gives them no cannon
    /// defaults, so their cannon fields keep 0 until SetVars supplies them.
    /// </summary>
    public static float harb_boat_starting_health = 0;
    public static float harb_boat_health_increase = 0;

    public static float harb_boat_starting_walkspeed = 0;
    public static float harb_boat_walkspeed_increase = 0;

    /// <summary>
    /// The soldier increases are declared after the boat fields, which has no effect on their
    /// values because each field initialiser is a constant.
    /// </summary>
    public static float harb_soldier_health_increase = 0;
    public static float harb_soldier_damage_increase = 0;
    public static float harb_soldier_walkspeed_increase = 0;
    public static float harb_soldier_ROF_increase = 0;
    public static float harb_soldier_runspeed_increase = 0;

    /// <summary>
    /// All eight harb_cannon fields keep their initializer value 0 through both OnAwake and
    /// SetVars.
    /// </summary>
    public static float harb_cannon_starting_health = 0;
    public static float harb_cannon_starting_damage = 0;
    public static float harb_cannon_starting_walkspeed = 0;
    public static float harb_cannon_starting_ROF = 0;

    public static float harb_cannon_health_increase = 0;
    public static float harb_cannon_damage_increase = 0;
    public static float harb_cannon_walkspeed_increase = 0;
    public static float harb_cannon_ROF_increase = 0;

    /// <summary>
    /// OnAwake sets health 1000, damage 100, walkspeed 6, ROF 1 and droprate 20. SetVars reads
    /// every one of these keys.
    /// </summary>
    public static float harb_ship_starting_health = 0;
    public static float harb_ship_starting_damage = 0;
    public static float harb_ship_starting_walkspeed = 0;
    public static float harb_ship_starting_ROF = 0;
    public static float harb_ship_starting_droprate = 0;

    public static float harb_ship_health_increase = 0;
    public static float harb_ship_damage_increase = 0;
    public static float harb_ship_walkspeed_increase = 0;
    public static float harb_ship_ROF_increase = 0;
    public static float harb_ship_droprate_increase = 0;
    #endregion

    #region --Shark--
    // Shark Settings
    public static float shark_officer_starting_health = 0;
    public static float shark_officer_starting_damage = 0;
    public static float shark_officer_starting_walkspeed = 0;
    public static float shark_officer_starting_ROF = 0;

    public static float shark_officer_health_increase = 0;
    public static float shark_officer_damage_increase = 0;
    public static float shark_officer_walkspeed_increase = 0;
    public static float shark_officer_ROF_increase = 0;

    /// <summary>
    /// OnAwake gives Shark soldiers walkspeed 4, equal to their runspeed. Every other map uses 1.9
    /// for soldier walkspeed.
    /// </summary>
    public static float shark_soldier_starting_health = 0;
    public static float shark_soldier_starting_damage = 0;
    public static float shark_soldier_starting_walkspeed = 0;
    public static float shark_soldier_starting_ROF = 0;
    public static float shark_soldier_starting_runspeed = 0;

    /// <summary>
    /// Same boat defaults as Harbour: health 150, walkspeed 2, and 0.05 for both increases.
    /// </summary>
    public static float shark_boat_starting_health = 0;
    public static float shark_boat_health_increase = 0;

    public static float shark_boat_starting_walkspeed = 0;
    public static float shark_boat_walkspeed_increase = 0;

    public static float shark_soldier_health_increase = 0;
    public static float shark_soldier_damage_increase = 0;
    public static float shark_soldier_walkspeed_increase = 0;
    public static float shark_soldier_ROF_increase = 0;
    public static float shark_soldier_runspeed_increase = 0;

    /// <summary>
    /// Like Harbour's cannon fields, all eight stay 0, because OnAwake and SetVars never touch
    /// them.
    /// </summary>
    public static float shark_cannon_starting_health = 0;
    public static float shark_cannon_starting_damage = 0;
    public static float shark_cannon_starting_walkspeed = 0;
    public static float shark_cannon_starting_ROF = 0;

    public static float shark_cannon_health_increase = 0;
    public static float shark_cannon_damage_increase = 0;
    public static float shark_cannon_walkspeed_increase = 0;
    public static float shark_cannon_ROF_increase = 0;

    /// <summary>
    /// OnAwake sets health 2000, twice the Harbour ship's 1000. The other starting values match
    /// Harbour, except droprate.
    /// </summary>
    public static float shark_ship_starting_health = 0;
    public static float shark_ship_starting_damage = 0;
    public static float shark_ship_starting_walkspeed = 0;
    public static float shark_ship_starting_ROF = 0;
    public static float shark_ship_starting_droprate = 0;

    public static float shark_ship_health_increase = 0;
    public static float shark_ship_damage_increase = 0;
    public static float shark_ship_walkspeed_increase = 0;
    public static float shark_ship_ROF_increase = 0;
    public static float shark_ship_droprate_increase = 0;
    #endregion

    #region --Charge--
    // Charge Settings
    public static float charge_officer_starting_health = 0;
    public static float charge_officer_starting_damage = 0;
    public static float charge_officer_starting_walkspeed = 0;
    public static float charge_officer_starting_ROF = 0;

    public static float charge_officer_health_increase = 0;
    public static float charge_officer_damage_increase = 0;
    public static float charge_officer_walkspeed_increase = 0;
    public static float charge_officer_ROF_increase = 0;

    public static float charge_soldier_starting_health = 0;
    public static float charge_soldier_starting_damage = 0;
    public static float charge_soldier_starting_walkspeed = 0;
    public static float charge_soldier_starting_ROF = 0;
    public static float charge_soldier_starting_runspeed = 0;

    public static float charge_soldier_health_increase = 0;
    public static float charge_soldier_damage_increase = 0;
    public static float charge_soldier_walkspeed_increase = 0;
    public static float charge_soldier_ROF_increase = 0;
    public static float charge_soldier_runspeed_increase = 0;

    public static float charge_cannon_starting_health = 0;
    public static float charge_cannon_starting_damage = 0;
    public static float charge_cannon_starting_walkspeed = 0;
    public static float charge_cannon_starting_ROF = 0;

    public static float charge_cannon_health_increase = 0;
    public static float charge_cannon_damage_increase = 0;
    public static float charge_cannon_walkspeed_increase = 0;
    public static float charge_cannon_ROF_increase = 0;

    public static float charge_cavalry_starting_health = 0;
    public static float charge_cavalry_starting_damage = 0;
    public static float charge_cavalry_starting_walkspeed = 0;
    public static float charge_cavalry_starting_ROF = 0;

    public static float charge_cavalry_health_increase = 0;
    public static float charge_cavalry_damage_increase = 0;
    public static float charge_cavalry_walkspeed_increase = 0;
    public static float charge_cavalry_ROF_increase = 0;

    /// <summary>
    /// Neither OnAwake nor SetVars writes any charge_ship field, so all stay 0.
    /// </summary>
    public static float charge_ship_starting_health = 0;
    public static float charge_ship_starting_damage = 0;
    public static float charge_ship_starting_walkspeed = 0;
    public static float charge_ship_starting_ROF = 0;
    public static float charge_ship_starting_droprate = 0;

    public static float charge_ship_health_increase = 0;
    public static float charge_ship_damage_increase = 0;
    public static float charge_ship_walkspeed_increase = 0;
    public static float charge_ship_ROF_increase = 0;
    public static float charge_ship_droprate_increase = 0;
    #endregion

    #region - Hill -
    // Hill Settings
    public static float hill_officer_starting_health = 0;
    public static float hill_officer_starting_damage = 0;
    public static float hill_officer_starting_walkspeed = 0;
    public static float hill_officer_starting_ROF = 0;

    public static float hill_officer_health_increase = 0;
    public static float hill_officer_damage_increase = 0;
    public static float hill_officer_walkspeed_increase = 0;
    public static float hill_officer_ROF_increase = 0;

    public static float hill_soldier_starting_health = 0;
    public static float hill_soldier_starting_damage = 0;
    public static float hill_soldier_starting_walkspeed = 0;
    public static float hill_soldier_starting_ROF = 0;
    public static float hill_soldier_starting_runspeed = 0;

    public static float hill_soldier_health_increase = 0;
    public static float hill_soldier_damage_increase = 0;
    public static float hill_soldier_walkspeed_increase = 0;
    public static float hill_soldier_ROF_increase = 0;
    public static float hill_soldier_runspeed_increase = 0;

    public static float hill_cannon_starting_health = 0;
    public static float hill_cannon_starting_damage = 0;
    public static float hill_cannon_starting_walkspeed = 0;
    public static float hill_cannon_starting_ROF = 0;

    public static float hill_cannon_health_increase = 0;
    public static float hill_cannon_damage_increase = 0;
    public static float hill_cannon_walkspeed_increase = 0;
    public static float hill_cannon_ROF_increase = 0;

    public static float hill_cavalry_starting_health = 0;
    public static float hill_cavalry_starting_damage = 0;
    public static float hill_cavalry_starting_walkspeed = 0;
    public static float hill_cavalry_starting_ROF = 0;

    public static float hill_cavalry_health_increase = 0;
    public static float hill_cavalry_damage_increase = 0;
    public static float hill_cavalry_walkspeed_increase = 0;
    public static float hill_cavalry_ROF_increase = 0;

    /// <summary>
    /// Neither OnAwake nor SetVars writes any hill_ship field, so all stay 0.
    /// </summary>
    public static float hill_ship_starting_health = 0;
    public static float hill_ship_starting_damage = 0;
    public static float hill_ship_starting_walkspeed = 0;
    public static float hill_ship_starting_ROF = 0;
    public static float hill_ship_starting_droprate = 0;

    public static float hill_ship_health_increase = 0;
    public static float hill_ship_damage_increase = 0;
    public static float hill_ship_walkspeed_increase = 0;
    public static float hill_ship_ROF_increase = 0;
    public static float hill_ship_droprate_increase = 0;
    #endregion

    /// <summary>
    /// Empty; calling it changes no state.
    /// </summary>
    public static void Reset()
    {

    }

	
	/// <summary>
	/// Restores health to the level-0 default, not to the value for player_health_level. SetLevels
	/// does not handle health, so the health upgrade tiers are not applied through this class.
	/// </summary>
	public static void StartGame(){
        // If SetVars has run, the default is the server value, so a call here replaces any
        // player_total_health_current that SetVars loaded. With the OnAwake data, health becomes
        // 3000.
        player_total_health_current = player_total_health_default;

        
    }
	
	/// <summary>
	/// Local wall-clock time in 100-nanosecond ticks. It can jump backwards or forwards when the
	/// device clock or the time zone changes, so differences between two readings are not reliable
	/// durations.
	/// </summary>
	public static long UpdateTime(){
		// One second is 10,000,000 ticks, so dividing the difference of two readings by
		// TimeSpan.TicksPerSecond gives seconds.
		return System.DateTime.Now.Ticks;
	}



    /// <summary>
    /// Copies the stat value for each upgrade level (0 to 4) into its _current field. For example,
    /// player_cannon_damage_level = 2 gives player_explosion_damage_current = 150 with the OnAwake
    /// defaults. Any level outside 0 to 4 leaves the current value as it was. Health is not covered
    /// here.
    /// </summary>
    public static void SetLevels()
    {
        // Damage rises with the level: 100, 125, 150, 175, 200.
        switch (player_cannon_damage_level)
        {
            // Level 0 reads the _default field, because the tier fields start at one.
            case 0:
                {
                    // After SetVars, this is the server's default damage rather than the fixed
                    // 100.
                    player_explosion_damage_current = player_explosion_damage_default;
                        break;
                }
            case 1:
                {
                    // Level n from 1 to 4 reads the tier field named for n. A fifth tier would
                    // need both a new field and a new case.
                    player_explosion_damage_current = player_explosion_damage_inc_one;
                    break;
                }
            case 2:
                {
                    player_explosion_damage_current = player_explosion_damage_inc_two;
                    break;
                }
            case 3:
                {
                    player_explosion_damage_current = player_explosion_damage_inc_three;
                    break;
                }
            case 4:
                {
                    player_explosion_damage_current = player_explosion_damage_inc_four;
                    break;
                }
            // No assignment here, so the caller's earlier value of player_explosion_damage_current
            // survives.
            default:
                break;
        }

        // Radius rises with the level: 10, 12, 14, 16, 18.
        switch (player_explosion_radius_level)
        {
            case 0:
                {
                    player_explosion_radius_current = player_explosion_radius_default;
                    break;
                }
            case 1:
                {
                    // With the OnAwake data, level 1 gives 12, a fifth more than the default 10.
                    player_explosion_radius_current = player_explosion_radius_inc_one;
                    break;
                }
            case 2:
                {
                    player_explosion_radius_current = player_explosion_radius_inc_two;
                    break;
                }
            case 3:
                {
                    player_explosion_radius_current = player_explosion_radius_inc_three;
                    break;
                }
            case 4:
                {
                    // Highest radius tier, 18 with the OnAwake data.
                    player_explosion_radius_current = player_explosion_radius_inc_four;
                    break;
                }
            default:
                break;
        }

        // ROF falls with the level: 1.0, 0.9, 0.8, 0.7, 0.6. So a higher level means a smaller
        // number here.
        switch (player_rof_level)
        {
            case 0:
                {
                    player_ROF_current = player_ROF_default;
                    break;
                }
            case 1:
                {
                    // SetVars cannot change the ROF tiers, so the values this switch picks stay
                    // fixed for the run.
                    player_ROF_current = player_ROF_inc_one;
                    break;
                }
            case 2:
                {
                    player_ROF_current = player_ROF_inc_two;
                    break;
                }
            case 3:
                {
                    player_ROF_current = player_ROF_inc_three;
                    break;
                }
            case 4:
                {
                    // Lowest ROF value, 0.6, at level 4.
                    player_ROF_current = player_ROF_inc_four;
                    break;
                }
            default:
                break;
        }

        // Defence falls from 1.0 to 0.8 in steps of 0.05. This level field is named
        // defence_reduction, while the stat fields are named defence.
        switch (player_defence_reduction_level)
        {
            case 0:
                {
                    player_defence_current = player_defence_default;
                    break;
                }
            case 1:
                {
                    // SetVars does read the defence tiers, so server data can change every value
                    // this switch picks.
                    player_defence_current = player_defence_inc_one;
                    break;
                }
            case 2:
                {
                    player_defence_current = player_defence_inc_two;
                    break;
                }
            case 3:
                {
                    player_defence_current = player_defence_inc_three;
                    break;
                }
            case 4:
                {
                    // With the OnAwake data, level 4 gives 0.8.
                    player_defence_current = player_defence_inc_four;
                    break;
                }
            default:
                break;
        }
    }



    /// <summary>
    /// Applies all defaults on the first call only; later calls only re-check the touch-area
    /// preference. The defaults overwrite any values that SetVars loaded earlier, so SetVars must
    /// run after this to take effect.
    /// </summary>
    public static void OnAwake()
    {

        // Determine if the option to show the touch area on screen should be off
        if (PlayerPrefs.GetInt("showtoucharea") == 2)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so until the preference is saved as
            // 2, this step leaves showTouchArea as it was. It sits outside the isAwake check and
            // runs on every call.
            showTouchArea = false;
        }

        // isAwake is static, so a later call, for example after a scene reload, skips this whole
        // block and keeps any values that SetVars or gameplay have stored since.
        if(!isAwake)
        {   

            // The upgrade levels go back to 0 here, so the SetLevels call at the end of this block
            // picks the level-0 defaults.
            player_defence_reduction_level = 0;
            player_cannon_damage_level = 0;
            player_rof_level = 0;
            player_explosion_radius_level = 0;

            // The health pack count starts at 0 on first setup, and the mortar count and zoom flag
            // below do too.
            player_health_pack_amount = 0;
            // Default health restored per pack. SetVars can override it.
            player_health_pack_gain = 250;

            player_mortar_amount = 0;

            player_zoom_unlock = 0;

            player_defence_reduction_level = 0;
            player_cannon_damage_level = 0;
            player_rof_level = 0;
            player_explosion_radius_level = 0;

            // Every first-time start resets ammo to 5000. Any amount kept from before is replaced
            // here.
            player_ammo_amount = 5000;
            
            if(player_ammo_amount == 0)
            {
                player_ammo_amount = 5000;
            }
            else if(player_ammo_amount < 100)
            {
                player_ammo_amount = 200;
            }

            // Each of the four upgrade lines gets the same price ladder: 200, 400, 750, 1250.
            defence_level_cost_one = 200;
            defence_level_cost_two = 400;
            defence_level_cost_three = 750;
            defence_level_cost_four = 1250;

            // Same ladder as defence.
            cannon_level_cost_one = 200;
            cannon_level_cost_two = 400;
            cannon_level_cost_three = 750;
            cannon_level_cost_four = 1250;

            // Same ladder as defence.
            rof_level_cost_one = 200;
            rof_level_cost_two = 400;
            rof_level_cost_three = 750;
            rof_level_cost_four = 1250;

            // Same ladder as defence.
            exprad_level_cost_one = 200;
            exprad_level_cost_two = 400;
            exprad_level_cost_three = 750;
            exprad_level_cost_four = 1250;

            // SetVars reads no price keys, so these prices are the only values this class ever
            // gives them.
            healthpack_cost = 25;
            // Price for ammo. It is the only non-zero ammo price this class sets;
            // gatling_ammo_cost is left at 0.
            ammo_cost = 75;
            mortar_cost = 50;

            // Zoom price, 250, ten times the health pack price of 25.
            zoom_cost = 250;

            // Chained assignment sets both the current and default health to 3000 in one step.
            player_total_health_current = player_total_health_default = 3000;
            // The tiers rise by 300 each. Level 4 gives 4200, 40 percent above the 3000 default.
            player_total_health_inc_one = 3300;
            player_total_health_inc_two = 3600;
            player_total_health_inc_three = 3900;
            player_total_health_inc_four = 4200;

            // Damage rises by 25 per tier, from 100 to 200 at tier four.
            player_explosion_damage_default = 100.0f;
            player_explosion_damage_inc_one = 125.0f;
            player_explosion_damage_inc_two = 150.0f;
            player_explosion_damage_inc_three = 175.0f;
            player_explosion_damage_inc_four = 200.0f;

            // Radius rises by 2 per tier, from 10 to 18.
            player_explosion_radius_default = 10.0f;
            player_explosion_radius_inc_one = 12.0f;
            player_explosion_radius_inc_two = 14.0f;
            player_explosion_radius_inc_three = 16.0f;
            player_explosion_radius_inc_four = 18.0f;

            // ROF drops by 0.1 per tier. These five values stay fixed because SetVars has no ROF
            // keys.
            player_ROF_default = 1.0f;
            player_ROF_inc_one = 0.9f;
            player_ROF_inc_two = 0.8f;
            player_ROF_inc_three = 0.7f;
            player_ROF_inc_four = 0.6f;

            // Defence drops by 0.05 per tier, so tier four is 0.8, four fifths of the default.
            player_defence_default = 1.0f;
            player_defence_inc_one = 0.95f;
            player_defence_inc_two = 0.9f;
            player_defence_inc_three = 0.85f;
            player_defence_inc_four = 0.8f;

            #region --Mines Settings--

            // Officer health is 150, against 100 for soldier, cannon and cavalry on the same map.
            mine_officer_starting_health = 150.0f;
            // Across the Mines units, only the health and damage increases are non-zero, each
            // 0.05. Every walkspeed, ROF and runspeed increase is 0.
            mine_officer_health_increase = 0.05f;

            mine_officer_starting_damage = 5.0f;
            mine_officer_damage_increase = 0.05f;

            // Officer, soldier and cannon all get walkspeed 1.9 here.
            mine_officer_starting_walkspeed = 1.9f;
            mine_officer_walkspeed_increase = 0;

            // Officer ROF 5, against 1 for soldiers and 10 for cannons.
            mine_officer_starting_ROF = 5.0f;
            mine_officer_ROF_increase = 0;

            mine_soldier_starting_health = 100.0f;
            mine_soldier_health_increase = 0.05f;

            mine_soldier_starting_damage = 5.0f;
            mine_soldier_damage_increase = 0.05f;

            mine_soldier_starting_walkspeed = 1.9f;
            mine_soldier_walkspeed_increase = 0;

            mine_soldier_starting_ROF = 1.0f;
            mine_soldier_ROF_increase = 0;

            // Mines soldier runspeed 3.5, against 4 on Cross, Harbour, Shark, Charge and Hill.
            mine_soldier_starting_runspeed = 3.5f;
            mine_soldier_runspeed_increase = 0;

            mine_cannon_starting_health = 100.0f;
            mine_cannon_health_increase = 0.05f;

            // The int literal 100 converts to 100f implicitly, so it holds the same value as
            // 100.0f.
            mine_cannon_starting_damage = 100;
            mine_cannon_damage_increase = 0.05f;

            mine_cannon_starting_walkspeed = 1.9f;
            mine_cannon_walkspeed_increase = 0;

            mine_cannon_starting_ROF = 10.0f;
            mine_cannon_ROF_increase = 0;

            // These are int literals converted implicitly to float. Cavalry ROF is 0, and its ROF
            // increase is 0 too.
            mine_cavalry_starting_health = 100;
            mine_cavalry_starting_damage = 50;
            // Cavalry walkspeed 6 is the fastest starting walkspeed on this map.
            mine_cavalry_starting_walkspeed = 6f;
            mine_cavalry_starting_ROF = 0;

            mine_cavalry_health_increase = 0.05f;
            mine_cavalry_damage_increase = 0.05f;
            mine_cavalry_walkspeed_increase = 0;
            mine_cavalry_ROF_increase = 0;
            #endregion

            #region --Valley Settings--

            // Valley values repeat the Mines values line for line.
            valley_officer_starting_health = 150.0f;
            valley_officer_health_increase = 0.05f;

            valley_officer_starting_damage = 5.0f;
            valley_officer_damage_increase = 0.05f;

            valley_officer_starting_walkspeed = 1.9f;
            valley_officer_walkspeed_increase = 0;

            valley_officer_starting_ROF = 5.0f;
            valley_officer_ROF_increase = 0;

            valley_soldier_starting_health = 100.0f;
            valley_soldier_health_increase = 0.05f;

            valley_soldier_starting_damage = 5.0f;
            valley_soldier_damage_increase = 0.05f;

            valley_soldier_starting_walkspeed = 1.9f;
            valley_soldier_walkspeed_increase = 0;

            valley_soldier_starting_ROF = 1.0f;
            valley_soldier_ROF_increase = 0;

            // Valley soldier runspeed is 3.5, the same as Mines.
            valley_soldier_starting_runspeed = 3.5f;
            valley_soldier_runspeed_increase = 0;

            valley_cannon_starting_health = 100.0f;
            valley_cannon_health_increase = 0.05f;

            // Cannon damage 100, twenty times the 5 given to officers and soldiers.
            valley_cannon_starting_damage = 100;
            valley_cannon_damage_increase = 0.05f;

            valley_cannon_starting_walkspeed = 1.9f;
            valley_cannon_walkspeed_increase = 0;

            valley_cannon_starting_ROF = 10.0f;
            valley_cannon_ROF_increase = 0;

            valley_cavalry_starting_health = 100;
            valley_cavalry_starting_damage = 50;
            valley_cavalry_starting_walkspeed = 6f;
            valley_cavalry_starting_ROF = 0;

            valley_cavalry_health_increase = 0.05f;
            valley_cavalry_damage_increase = 0.05f;
            valley_cavalry_walkspeed_increase = 0;
            valley_cavalry_ROF_increase = 0;
            #endregion

            #region --Cross City Settings--

            // Cross values repeat Mines, except the soldier runspeed below.
            cross_officer_starting_health = 150.0f;
            cross_officer_health_increase = 0.05f;

            cross_officer_starting_damage = 5.0f;
            cross_officer_damage_increase = 0.05f;

            cross_officer_starting_walkspeed = 1.9f;
            cross_officer_walkspeed_increase = 0;

            cross_officer_starting_ROF = 5.0f;
            cross_officer_ROF_increase = 0;

            cross_soldier_starting_health = 100.0f;
            cross_soldier_health_increase = 0.05f;

            cross_soldier_starting_damage = 5.0f;
            cross_soldier_damage_increase = 0.05f;

            cross_soldier_starting_walkspeed = 1.9f;
            cross_soldier_walkspeed_increase = 0;

            cross_soldier_starting_ROF = 1.0f;
            cross_soldier_ROF_increase = 0;

            // Runspeed 4 here, against 3.5 on Mines and Valley.
            cross_soldier_starting_runspeed = 4f;
            cross_soldier_runspeed_increase = 0;

            cross_cannon_starting_health = 100.0f;
            cross_cannon_health_increase = 0.05f;

            cross_cannon_starting_damage = 100;
            cross_cannon_damage_increase = 0.05f;

            cross_cannon_starting_walkspeed = 1.9f;
            cross_cannon_walkspeed_increase = 0;

            cross_cannon_starting_ROF = 10.0f;
            cross_cannon_ROF_increase = 0;

            cross_cavalry_starting_health = 100;
            cross_cavalry_starting_damage = 50;
            cross_cavalry_starting_walkspeed = 6f;
            cross_cavalry_starting_ROF = 0;

            cross_cavalry_health_increase = 0.05f;
            cross_cavalry_damage_increase = 0.05f;
            cross_cavalry_walkspeed_increase = 0;
            cross_cavalry_ROF_increase = 0;
            #endregion

            #region --Harbour Settings--

            // Harbour officer defaults match the other maps.
            harb_officer_starting_health = 150.0f;
            harb_officer_health_increase = 0.05f;

            harb_officer_starting_damage = 5.0f;
            harb_officer_damage_increase = 0.05f;

            harb_officer_starting_walkspeed = 1.9f;
            harb_officer_walkspeed_increase = 0;

            harb_officer_starting_ROF = 5.0f;
            harb_officer_ROF_increase = 0;

            harb_soldier_starting_health = 100.0f;
            harb_soldier_health_increase = 0.05f;

            harb_soldier_starting_damage = 5.0f;
            harb_soldier_damage_increase = 0.05f;

            harb_soldier_starting_walkspeed = 1.9f;
            harb_soldier_walkspeed_increase = 0;

            harb_soldier_starting_ROF = 1.0f;
            harb_soldier_ROF_increase = 0;

            // Harbour soldier runspeed 4.
            harb_soldier_starting_runspeed = 4f;
            harb_soldier_runspeed_increase = 0;

            // Harbour ship defaults, set only for Harbour and Shark maps.
            harb_ship_starting_health = 1000;
            // Ship health and damage grow by 0.05, like the land units. Walkspeed and ROF
            // increases are 0.
            harb_ship_health_increase = 0.05f;

            harb_ship_starting_damage = 100;
            harb_ship_damage_increase = 0.05f;

            // The int literal 6 converts to 6f, the same walkspeed as cavalry on other maps.
            harb_ship_starting_walkspeed = 6;
            harb_ship_walkspeed_increase = 0;

            // Ship ROF 1, the same as the soldier ROF.
            harb_ship_starting_ROF = 1;
            harb_ship_ROF_increase = 0;

            // Droprate 20, with an increase of 0.05. Droprate is one of the few stats here with a
            // non-zero increase besides health and damage.
            harb_ship_starting_droprate = 20;
            harb_ship_droprate_increase = 0.05f;

            // Boat health 150, matching the officer.
            harb_boat_starting_health = 150;
            harb_boat_health_increase = 0.05f;

            // Boat walkspeed 2, with an increase of 0.05. The Harbour and Shark boats are the only
            // units OnAwake gives a non-zero walkspeed increase.
            harb_boat_starting_walkspeed = 2;
            harb_boat_walkspeed_increase = 0.05f;
            #endregion

            #region --Shark Settings--

            // Shark officer defaults match the other maps.
            shark_officer_starting_health = 150.0f;
            shark_officer_health_increase = 0.05f;

            shark_officer_starting_damage = 5.0f;
            shark_officer_damage_increase = 0.05f;

            shark_officer_starting_walkspeed = 1.9f;
            shark_officer_walkspeed_increase = 0;

            shark_officer_starting_ROF = 5.0f;
            shark_officer_ROF_increase = 0;

            shark_soldier_starting_health = 100.0f;
            shark_soldier_health_increase = 0.05f;

            shark_soldier_starting_damage = 5.0f;
            shark_soldier_damage_increase = 0.05f;

            // Shark soldier walkspeed 4, unlike the 1.9 used for soldiers on every other map.
            shark_soldier_starting_walkspeed = 4f;
            shark_soldier_walkspeed_increase = 0;

            shark_soldier_starting_ROF = 1.0f;
            shark_soldier_ROF_increase = 0;

            shark_soldier_starting_runspeed = 4f;
            shark_soldier_runspeed_increase = 0;

            // Shark ship health 2000, double the Harbour ship.
            shark_ship_starting_health = 2000;
            shark_ship_health_increase = 0.05f;

            shark_ship_starting_damage = 100;
            shark_ship_damage_increase = 0.05f;

            shark_ship_starting_walkspeed = 6;
            shark_ship_walkspeed_increase = 0;

            shark_ship_starting_ROF = 1;
            shark_ship_ROF_increase = 0;

            // Shark ship droprate default is 6000, against 20 on the Harbour map.
            shark_ship_starting_droprate = 6000;
            // Same 0.05 droprate increase as Harbour, applied to the larger 6000 start.
            shark_ship_droprate_increase = 0.05f;

            // Shark boat values copy the Harbour boat values.
            shark_boat_starting_health = 150;
            shark_boat_health_increase = 0.05f;

            // Walkspeed 2 with a 0.05 increase, as on Harbour.
            shark_boat_starting_walkspeed = 2;
            shark_boat_walkspeed_increase = 0.05f;
            #endregion
          

            #region --Charge Settings--

            // Charge values repeat the Cross values.
            charge_officer_starting_health = 150.0f;
            charge_officer_health_increase = 0.05f;

            charge_officer_starting_damage = 5.0f;
            charge_officer_damage_increase = 0.05f;

            charge_officer_starting_walkspeed = 1.9f;
            charge_officer_walkspeed_increase = 0;

            charge_officer_starting_ROF = 5.0f;
            charge_officer_ROF_increase = 0;

            charge_soldier_starting_health = 100.0f;
            charge_soldier_health_increase = 0.05f;

            charge_soldier_starting_damage = 5.0f;
            charge_soldier_damage_increase = 0.05f;

            charge_soldier_starting_walkspeed = 1.9f;
            charge_soldier_walkspeed_increase = 0;

            charge_soldier_starting_ROF = 1.0f;
            charge_soldier_ROF_increase = 0;

            // Charge soldier runspeed 4.
            charge_soldier_starting_runspeed = 4f;
            charge_soldier_runspeed_increase = 0;

            charge_cannon_starting_health = 100.0f;
            charge_cannon_health_increase = 0.05f;

            // Cannon damage 100, the same on every map that sets it.
            charge_cannon_starting_damage = 100;
            charge_cannon_damage_increase = 0.05f;

            charge_cannon_starting_walkspeed = 1.9f;
            charge_cannon_walkspeed_increase = 0;

            charge_cannon_starting_ROF = 10.0f;
            charge_cannon_ROF_increase = 0;

            // Cavalry defaults 100, 50, 6 and 0, as on the other land maps.
            charge_cavalry_starting_health = 100;
            charge_cavalry_starting_damage = 50;
            charge_cavalry_starting_walkspeed = 6f;
            charge_cavalry_starting_ROF = 0;

            charge_cavalry_health_increase = 0.05f;
            charge_cavalry_damage_increase = 0.05f;
            charge_cavalry_walkspeed_increase = 0;
            charge_cavalry_ROF_increase = 0;
            #endregion

            #region -- Hill Settings --

            // Hill values repeat the Charge values.
            hill_officer_starting_health = 150.0f;
            hill_officer_health_increase = 0.05f;

            hill_officer_starting_damage = 5.0f;
            hill_officer_damage_increase = 0.05f;

            hill_officer_starting_walkspeed = 1.9f;
            hill_officer_walkspeed_increase = 0;

            hill_officer_starting_ROF = 5.0f;
            hill_officer_ROF_increase = 0;

            hill_soldier_starting_health = 100.0f;
            hill_soldier_health_increase = 0.05f;

            hill_soldier_starting_damage = 5.0f;
            hill_soldier_damage_increase = 0.05f;

            hill_soldier_starting_walkspeed = 1.9f;
            hill_soldier_walkspeed_increase = 0;

            hill_soldier_starting_ROF = 1.0f;
            hill_soldier_ROF_increase = 0;

            // Hill soldier runspeed 4.
            hill_soldier_starting_runspeed = 4f;
            hill_soldier_runspeed_increase = 0;

            hill_cannon_starting_health = 100.0f;
            hill_cannon_health_increase = 0.05f;

            // Cannon damage 100, with a 0.05 increase.
            hill_cannon_starting_damage = 100;
            hill_cannon_damage_increase = 0.05f;

            hill_cannon_starting_walkspeed = 1.9f;
            hill_cannon_walkspeed_increase = 0;

            hill_cannon_starting_ROF = 10.0f;
            hill_cannon_ROF_increase = 0;

            // Cavalry defaults match the other land maps.
            hill_cavalry_starting_health = 100;
            hill_cavalry_starting_damage = 50;
            hill_cavalry_starting_walkspeed = 6f;
            hill_cavalry_starting_ROF = 0;

            // The extra space before 0.05f does not change the value.
            hill_cavalry_health_increase =  0.05f;
            hill_cavalry_damage_increase = 0.05f;
            hill_cavalry_walkspeed_increase = 0;
            hill_cavalry_ROF_increase = 0;
            #endregion

            // Must come after every default and _inc_ assignment above, because it copies them
            // into the _current fields. Running it earlier would leave the _current values at 0.
            SetLevels();

            // Set last, so the defaults are in place before the guard closes.
            isAwake = true;
        }

    }

    


    /// <summary>
    /// Overrides settings from a server JSON document that has a "GameInfo" object. Every key read
    /// below must be present: a missing key throws KeyNotFoundException. Bad JSON or a non-object
    /// value gives null and then a NullReferenceException. Fields are written one by one, so a
    /// failure part way through leaves the earlier fields changed and the later ones at their old
    /// values. This method does not call SetLevels, so the _current damage, radius and defence
    /// values stay as they were until SetLevels runs again.
    /// </summary>
    public static void SetVars(string json)
    {
        // MiniJSON gives JSON numbers as long or double and strings as string. Calling ToString
        // and then Parse on each value below accepts any of these forms.
        var dict = Json.Deserialize(json) as Dictionary<string, object>;
        // A missing "GameInfo" key throws here, before any field has changed, so a failure at this
        // step leaves every setting untouched.
        var g = dict["GameInfo"] as Dictionary<string, object>;
        // int.Parse and float.Parse use the current culture. A device locale with a comma decimal
        // separator can reject or misread values such as "0.05" coming from the JSON.
        totalWaves = int.Parse(g["totalWaves"].ToString());
        // Only the Android "u" ids and the iOS ids are read. Google ids, Amazon data, shop prices
        // and player_ROF values keep their defaults.
        iapFirstPaymentName = g["iapFirstPaymentName"].ToString();
        // Each name is copied with ToString. A JSON null value would be stored as a null object,
        // and calling ToString on it throws.
        iapSecondPaymentName = g["iapSecondPaymentName"].ToString();
        iapThirdPaymentName = g["iapThirdPaymentName"].ToString();
        iapFourthPaymentName = g["iapFourthPaymentName"].ToString();
        iapFifthPaymentName = g["iapFifthPaymentName"].ToString();
        iapSixthPaymentName = g["iapSixthPaymentName"].ToString();
        // int.Parse throws FormatException for text with a decimal part, such as "400.5". By then
        // totalWaves and the six names have already been written.
        iapFirstPayAmount = int.Parse(g["iapFirstPayAmount"].ToString());
        iapSecondPayAmount = int.Parse(g["iapSecondPayAmount"].ToString());
        iapThirdPayAmount = int.Parse(g["iapThirdPayAmount"].ToString());
        iapFourthPayAmount = int.Parse(g["iapFourthPayAmount"].ToString());
        iapFifthPayAmount = int.Parse(g["iapFifthPayAmount"].ToString());
        iapSixthPayAmount = int.Parse(g["iapSixthPayAmount"].ToString());

        // The iOS ids replace the declared defaults one by one.
        iosFirstPaymentName = g["iosFirstPaymentName"].ToString();
        iosSecondPaymentName = g["iosSecondPaymentName"].ToString();
        iosThirdPaymentName = g["iosThirdPaymentName"].ToString();
        iosFourthPaymentName = g["iosFourthPaymentName"].ToString();
        iosFifthPaymentName = g["iosFifthPaymentName"].ToString();
        iosSixthPaymentName = g["iosSixthPaymentName"].ToString();
        // The titles come from their own keys, separate from the ids, so a server can change a
        // title without changing its product.
        iosFirstPaymentTitle = g["iosFirstPaymentTitle"].ToString();
        iosSecondPaymentTitle = g["iosSecondPaymentTitle"].ToString();
        iosThirdPaymentTitle = g["iosThirdPaymentTitle"].ToString();
        iosFourthPaymentTitle = g["iosFourthPaymentTitle"].ToString();
        iosFifthPaymentTitle = g["iosFifthPaymentTitle"].ToString();
        iosSixthPaymentTitle = g["iosSixthPaymentTitle"].ToString();
        // The server can send any amount. The doubling seen in the defaults is not enforced here.
        iosFirstPayAmount = int.Parse(g["iosFirstPayAmount"].ToString());
        iosSecondPayAmount = int.Parse(g["iosSecondPayAmount"].ToString());
        iosThirdPayAmount = int.Parse(g["iosThirdPayAmount"].ToString());
        iosFourthPayAmount = int.Parse(g["iosFourthPayAmount"].ToString());
        iosFifthPayAmount = int.Parse(g["iosFifthPayAmount"].ToString());
        iosSixthPayAmount = int.Parse(g["iosSixthPayAmount"].ToString());

        
        // Replaces the 250 set by OnAwake.
        player_health_pack_gain = float.Parse(g["player_health_pack_gain"].ToString());
        // Sets the current health directly, apart from StartGame, which later resets it to the
        // default.
        player_total_health_current = float.Parse(g["player_total_health_current"].ToString());
        // The four health tiers read after this are stored, but SetLevels has no case that copies
        // them into player_total_health_current.
        player_total_health_default = float.Parse(g["player_total_health_default"].ToString());
        player_total_health_inc_one = float.Parse(g["player_total_health_inc_one"].ToString());
        player_total_health_inc_two = float.Parse(g["player_total_health_inc_two"].ToString());
        player_total_health_inc_three = float.Parse(g["player_total_health_inc_three"].ToString());
        player_total_health_inc_four = float.Parse(g["player_total_health_inc_four"].ToString());
        // For example, a server player_explosion_damage_inc_two of 160 reaches
        // player_explosion_damage_current at level 2 only after SetLevels runs again.
        player_explosion_damage_default = float.Parse(g["player_explosion_damage_default"].ToString());
        player_explosion_damage_inc_one = float.Parse(g["player_explosion_damage_inc_one"].ToString());
        player_explosion_damage_inc_two = float.Parse(g["player_explosion_damage_inc_two"].ToString());
        player_explosion_damage_inc_three = float.Parse(g["player_explosion_damage_inc_three"].ToString());
        player_explosion_damage_inc_four = float.Parse(g["player_explosion_damage_inc_four"].ToString());
        player_explosion_radius_default = float.Parse(g["player_explosion_radius_default"].ToString());
        player_explosion_radius_inc_one = float.Parse(g["player_explosion_radius_inc_one"].ToString());
        player_explosion_radius_inc_two = float.Parse(g["player_explosion_radius_inc_two"].ToString());
        player_explosion_radius_inc_three = float.Parse(g["player_explosion_radius_inc_three"].ToString());
        player_explosion_radius_inc_four = float.Parse(g["player_explosion_radius_inc_four"].ToString());
        // The defence default and its tiers are the last player stats read. Everything after this
        // is per-map enemy data.
        player_defence_default = float.Parse(g["player_defence_default"].ToString());
        player_defence_inc_one = float.Parse(g["player_defence_inc_one"].ToString());
        player_defence_inc_two = float.Parse(g["player_defence_inc_two"].ToString());
        player_defence_inc_three = float.Parse(g["player_defence_inc_three"].ToString());
        player_defence_inc_four = float.Parse(g["player_defence_inc_four"].ToString());

        #region Mines
        // The per-map keys use the same names as the fields. For the Mines, Valley, Cross, Charge
        // and Hill maps, ship fields are not read.
        mine_officer_starting_health = float.Parse(g["mine_officer_starting_health"].ToString());
        // An exception on any key from here on leaves every player value above already replaced.
        mine_officer_health_increase = float.Parse(g["mine_officer_health_increase"].ToString());
        mine_officer_starting_damage = float.Parse(g["mine_officer_starting_damage"].ToString());
        mine_officer_damage_increase = float.Parse(g["mine_officer_damage_increase"].ToString());
        mine_officer_starting_walkspeed = float.Parse(g["mine_officer_starting_walkspeed"].ToString());
        mine_officer_walkspeed_increase = float.Parse(g["mine_officer_walkspeed_increase"].ToString());
        // A non-numeric value such as "fast" throws FormatException here.
        mine_officer_starting_ROF = float.Parse(g["mine_officer_starting_ROF"].ToString());
        mine_officer_ROF_increase = float.Parse(g["mine_officer_ROF_increase"].ToString());
        mine_soldier_starting_health = float.Parse(g["mine_soldier_starting_health"].ToString());
        mine_soldier_health_increase = float.Parse(g["mine_soldier_health_increase"].ToString());
        mine_soldier_starting_damage = float.Parse(g["mine_soldier_starting_damage"].ToString());
        mine_soldier_damage_increase = float.Parse(g["mine_soldier_damage_increase"].ToString());
        mine_soldier_starting_walkspeed = float.Parse(g["mine_soldier_starting_walkspeed"].ToString());
        mine_soldier_walkspeed_increase = float.Parse(g["mine_soldier_walkspeed_increase"].ToString());
        mine_soldier_starting_ROF = float.Parse(g["mine_soldier_starting_ROF"].ToString());
        mine_soldier_ROF_increase = float.Parse(g["mine_soldier_ROF_increase"].ToString());
        mine_soldier_starting_runspeed = float.Parse(g["mine_soldier_starting_runspeed"].ToString());
        mine_soldier_runspeed_increase = float.Parse(g["mine_soldier_runspeed_increase"].ToString());
        mine_cannon_starting_health = float.Parse(g["mine_cannon_starting_health"].ToString());
        mine_cannon_health_increase = float.Parse(g["mine_cannon_health_increase"].ToString());
        mine_cannon_starting_damage = float.Parse(g["mine_cannon_starting_damage"].ToString());
        mine_cannon_damage_increase = float.Parse(g["mine_cannon_damage_increase"].ToString());
        mine_cannon_starting_walkspeed = float.Parse(g["mine_cannon_starting_walkspeed"].ToString());
        mine_cannon_walkspeed_increase = float.Parse(g["mine_cannon_walkspeed_increase"].ToString());
        mine_cannon_starting_ROF = float.Parse(g["mine_cannon_starting_ROF"].ToString());
        mine_cannon_ROF_increase = float.Parse(g["mine_cannon_ROF_increase"].ToString());
        // Cavalry keys are read as all starting values first, then all increases. The order has no
        // effect on the result because each key is looked up by name.
        mine_cavalry_starting_health = float.Parse(g["mine_cavalry_starting_health"].ToString());
        mine_cavalry_starting_damage = float.Parse(g["mine_cavalry_starting_damage"].ToString());
        mine_cavalry_starting_walkspeed = float.Parse(g["mine_cavalry_starting_walkspeed"].ToString());
        mine_cavalry_starting_ROF = float.Parse(g["mine_cavalry_starting_ROF"].ToString());
        // The cavalry increases come last in this map's block, as in the other land maps.
        mine_cavalry_health_increase = float.Parse(g["mine_cavalry_health_increase"].ToString());
        mine_cavalry_damage_increase = float.Parse(g["mine_cavalry_damage_increase"].ToString());
        mine_cavalry_walkspeed_increase = float.Parse(g["mine_cavalry_walkspeed_increase"].ToString());
        mine_cavalry_ROF_increase = float.Parse(g["mine_cavalry_ROF_increase"].ToString());
        #endregion

        #region Valley
        // Valley reads the same set of keys as Mines, with the valley_ prefix.
        valley_officer_starting_health = float.Parse(g["valley_officer_starting_health"].ToString());
        valley_officer_health_increase = float.Parse(g["valley_officer_health_increase"].ToString());
        valley_officer_starting_damage = float.Parse(g["valley_officer_starting_damage"].ToString());
        valley_officer_damage_increase = float.Parse(g["valley_officer_damage_increase"].ToString());
        valley_officer_starting_walkspeed = float.Parse(g["valley_officer_starting_walkspeed"].ToString());
        valley_officer_walkspeed_increase = float.Parse(g["valley_officer_walkspeed_increase"].ToString());
        valley_officer_starting_ROF = float.Parse(g["valley_officer_starting_ROF"].ToString());
        valley_officer_ROF_increase = float.Parse(g["valley_officer_ROF_increase"].ToString());
        valley_soldier_starting_health = float.Parse(g["valley_soldier_starting_health"].ToString());
        valley_soldier_health_increase = float.Parse(g["valley_soldier_health_increase"].ToString());
        valley_soldier_starting_damage = float.Parse(g["valley_soldier_starting_damage"].ToString());
        valley_soldier_damage_increase = float.Parse(g["valley_soldier_damage_increase"].ToString());
        valley_soldier_starting_walkspeed = float.Parse(g["valley_soldier_starting_walkspeed"].ToString());
        valley_soldier_walkspeed_increase = float.Parse(g["valley_soldier_walkspeed_increase"].ToString());
        valley_soldier_starting_ROF = float.Parse(g["valley_soldier_starting_ROF"].ToString());
        valley_soldier_ROF_increase = float.Parse(g["valley_soldier_ROF_increase"].ToString());
        valley_soldier_starting_runspeed = float.Parse(g["valley_soldier_starting_runspeed"].ToString());
        valley_soldier_runspeed_increase = float.Parse(g["valley_soldier_runspeed_increase"].ToString());
        valley_cannon_starting_health = float.Parse(g["valley_cannon_starting_health"].ToString());
        valley_cannon_health_increase = float.Parse(g["valley_cannon_health_increase"].ToString());
        valley_cannon_starting_damage = float.Parse(g["valley_cannon_starting_damage"].ToString());
        valley_cannon_damage_increase = float.Parse(g["valley_cannon_damage_increase"].ToString());
        valley_cannon_starting_walkspeed = float.Parse(g["valley_cannon_starting_walkspeed"].ToString());
        valley_cannon_walkspeed_increase = float.Parse(g["valley_cannon_walkspeed_increase"].ToString());
        valley_cannon_starting_ROF = float.Parse(g["valley_cannon_starting_ROF"].ToString());
        valley_cannon_ROF_increase = float.Parse(g["valley_cannon_ROF_increase"].ToString());
        // Valley cavalry, read in the same order as Mines.
        valley_cavalry_starting_health = float.Parse(g["valley_cavalry_starting_health"].ToString());
        valley_cavalry_starting_damage = float.Parse(g["valley_cavalry_starting_damage"].ToString());
        valley_cavalry_starting_walkspeed = float.Parse(g["valley_cavalry_starting_walkspeed"].ToString());
        valley_cavalry_starting_ROF = float.Parse(g["valley_cavalry_starting_ROF"].ToString());
        valley_cavalry_health_increase = float.Parse(g["valley_cavalry_health_increase"].ToString());
        valley_cavalry_damage_increase = float.Parse(g["valley_cavalry_damage_increase"].ToString());
        valley_cavalry_walkspeed_increase = float.Parse(g["valley_cavalry_walkspeed_increase"].ToString());
        valley_cavalry_ROF_increase = float.Parse(g["valley_cavalry_ROF_increase"].ToString());
        #endregion

        #region Cross
        // Cross reads the same set of keys as Mines, with the cross_ prefix.
        cross_officer_starting_health = float.Parse(g["cross_officer_starting_health"].ToString());
        cross_officer_health_increase = float.Parse(g["cross_officer_health_increase"].ToString());
        cross_officer_starting_damage = float.Parse(g["cross_officer_starting_damage"].ToString());
        cross_officer_damage_increase = float.Parse(g["cross_officer_damage_increase"].ToString());
        cross_officer_starting_walkspeed = float.Parse(g["cross_officer_starting_walkspeed"].ToString());
        cross_officer_walkspeed_increase = float.Parse(g["cross_officer_walkspeed_increase"].ToString());
        cross_officer_starting_ROF = float.Parse(g["cross_officer_starting_ROF"].ToString());
        cross_officer_ROF_increase = float.Parse(g["cross_officer_ROF_increase"].ToString());
        cross_soldier_starting_health = float.Parse(g["cross_soldier_starting_health"].ToString());
        cross_soldier_health_increase = float.Parse(g["cross_soldier_health_increase"].ToString());
        cross_soldier_starting_damage = float.Parse(g["cross_soldier_starting_damage"].ToString());
        cross_soldier_damage_increase = float.Parse(g["cross_soldier_damage_increase"].ToString());
        cross_soldier_starting_walkspeed = float.Parse(g["cross_soldier_starting_walkspeed"].ToString());
        cross_soldier_walkspeed_increase = float.Parse(g["cross_soldier_walkspeed_increase"].ToString());
        cross_soldier_starting_ROF = float.Parse(g["cross_soldier_starting_ROF"].ToString());
        cross_soldier_ROF_increase = float.Parse(g["cross_soldier_ROF_increase"].ToString());
        cross_soldier_starting_runspeed = float.Parse(g["cross_soldier_starting_runspeed"].ToString());
        cross_soldier_runspeed_increase = float.Parse(g["cross_soldier_runspeed_increase"].ToString());
        cross_cannon_starting_health = float.Parse(g["cross_cannon_starting_health"].ToString());
        cross_cannon_health_increase = float.Parse(g["cross_cannon_health_increase"].ToString());
        cross_cannon_starting_damage = float.Parse(g["cross_cannon_starting_damage"].ToString());
        cross_cannon_damage_increase = float.Parse(g["cross_cannon_damage_increase"].ToString());
        cross_cannon_starting_walkspeed = float.Parse(g["cross_cannon_starting_walkspeed"].ToString());
        cross_cannon_walkspeed_increase = float.Parse(g["cross_cannon_walkspeed_increase"].ToString());
        cross_cannon_starting_ROF = float.Parse(g["cross_cannon_starting_ROF"].ToString());
        cross_cannon_ROF_increase = float.Parse(g["cross_cannon_ROF_increase"].ToString());
        // Cross cavalry keys, read in the same order as the other land maps.
        cross_cavalry_starting_health = float.Parse(g["cross_cavalry_starting_health"].ToString());
        cross_cavalry_starting_damage = float.Parse(g["cross_cavalry_starting_damage"].ToString());
        cross_cavalry_starting_walkspeed = float.Parse(g["cross_cavalry_starting_walkspeed"].ToString());
        cross_cavalry_starting_ROF = float.Parse(g["cross_cavalry_starting_ROF"].ToString());
        cross_cavalry_health_increase = float.Parse(g["cross_cavalry_health_increase"].ToString());
        cross_cavalry_damage_increase = float.Parse(g["cross_cavalry_damage_increase"].ToString());
        cross_cavalry_walkspeed_increase = float.Parse(g["cross_cavalry_walkspeed_increase"].ToString());
        cross_cavalry_ROF_increase = float.Parse(g["cross_cavalry_ROF_increase"].ToString());
        #endregion

        #region Harbour
        // Harbour officer and soldier keys follow the land-map pattern before the ship and boat
        // keys.
        harb_officer_starting_health = float.Parse(g["harb_officer_starting_health"].ToString());
        harb_officer_health_increase = float.Parse(g["harb_officer_health_increase"].ToString());
        harb_officer_starting_damage = float.Parse(g["harb_officer_starting_damage"].ToString());
        harb_officer_damage_increase = float.Parse(g["harb_officer_damage_increase"].ToString());
        harb_officer_starting_walkspeed = float.Parse(g["harb_officer_starting_walkspeed"].ToString());
        harb_officer_walkspeed_increase = float.Parse(g["harb_officer_walkspeed_increase"].ToString());
        harb_officer_starting_ROF = float.Parse(g["harb_officer_starting_ROF"].ToString());
        harb_officer_ROF_increase = float.Parse(g["harb_officer_ROF_increase"].ToString());
        harb_soldier_starting_health = float.Parse(g["harb_soldier_starting_health"].ToString());
        harb_soldier_health_increase = float.Parse(g["harb_soldier_health_increase"].ToString());
        harb_soldier_starting_damage = float.Parse(g["harb_soldier_starting_damage"].ToString());
        harb_soldier_damage_increase = float.Parse(g["harb_soldier_damage_increase"].ToString());
        harb_soldier_starting_walkspeed = float.Parse(g["harb_soldier_starting_walkspeed"].ToString());
        harb_soldier_walkspeed_increase = float.Parse(g["harb_soldier_walkspeed_increase"].ToString());
        harb_soldier_starting_ROF = float.Parse(g["harb_soldier_starting_ROF"].ToString());
        harb_soldier_ROF_increase = float.Parse(g["harb_soldier_ROF_increase"].ToString());
        harb_soldier_starting_runspeed = float.Parse(g["harb_soldier_starting_runspeed"].ToString());
        harb_soldier_runspeed_increase = float.Parse(g["harb_soldier_runspeed_increase"].ToString());
        // Harbour and Shark read ship and boat keys in place of cavalry. Their cannon keys are not
        // read, so those fields keep 0.
        harb_ship_starting_health = float.Parse(g["harb_ship_starting_health"].ToString());
        harb_ship_health_increase = float.Parse(g["harb_ship_health_increase"].ToString());
        harb_ship_starting_damage = float.Parse(g["harb_ship_starting_damage"].ToString());
        harb_ship_damage_increase = float.Parse(g["harb_ship_damage_increase"].ToString());
        harb_ship_starting_walkspeed = float.Parse(g["harb_ship_starting_walkspeed"].ToString());
        harb_ship_walkspeed_increase = float.Parse(g["harb_ship_walkspeed_increase"].ToString());
        harb_ship_starting_ROF = float.Parse(g["harb_ship_starting_ROF"].ToString());
        harb_ship_ROF_increase = float.Parse(g["harb_ship_ROF_increase"].ToString());
        harb_ship_starting_droprate = float.Parse(g["harb_ship_starting_droprate"].ToString());
        harb_ship_droprate_increase = float.Parse(g["harb_ship_droprate_increase"].ToString());
        // Four boat keys: starting health and walkspeed, and an increase for each.
        harb_boat_starting_health = float.Parse(g["harb_boat_starting_health"].ToString());
        harb_boat_health_increase = float.Parse(g["harb_boat_health_increase"].ToString());
        harb_boat_starting_walkspeed = float.Parse(g["harb_boat_starting_walkspeed"].ToString());
        harb_boat_walkspeed_increase = float.Parse(g["harb_boat_walkspeed_increase"].ToString());
        #endregion

        #region Shark
        // Shark reads the same keys as Harbour, with the shark_ prefix.
        shark_officer_starting_health = float.Parse(g["shark_officer_starting_health"].ToString());
        shark_officer_health_increase = float.Parse(g["shark_officer_health_increase"].ToString());
        shark_officer_starting_damage = float.Parse(g["shark_officer_starting_damage"].ToString());
        shark_officer_damage_increase = float.Parse(g["shark_officer_damage_increase"].ToString());
        shark_officer_starting_walkspeed = float.Parse(g["shark_officer_starting_walkspeed"].ToString());
        shark_officer_walkspeed_increase = float.Parse(g["shark_officer_walkspeed_increase"].ToString());
        shark_officer_starting_ROF = float.Parse(g["shark_officer_starting_ROF"].ToString());
        shark_officer_ROF_increase = float.Parse(g["shark_officer_ROF_increase"].ToString());
        shark_soldier_starting_health = float.Parse(g["shark_soldier_starting_health"].ToString());
        shark_soldier_health_increase = float.Parse(g["shark_soldier_health_increase"].ToString());
        shark_soldier_starting_damage = float.Parse(g["shark_soldier_starting_damage"].ToString());
        shark_soldier_damage_increase = float.Parse(g["shark_soldier_damage_increase"].ToString());
        shark_soldier_starting_walkspeed = float.Parse(g["shark_soldier_starting_walkspeed"].ToString());
        shark_soldier_walkspeed_increase = float.Parse(g["shark_soldier_walkspeed_increase"].ToString());
        shark_soldier_starting_ROF = float.Parse(g["shark_soldier_starting_ROF"].ToString());
        shark_soldier_ROF_increase = float.Parse(g["shark_soldier_ROF_increase"].ToString());
        shark_soldier_starting_runspeed = float.Parse(g["shark_soldier_starting_runspeed"].ToString());
        shark_soldier_runspeed_increase = float.Parse(g["shark_soldier_runspeed_increase"].ToString());
        // Shark ship values, including droprate, replace the OnAwake defaults of 2000 health and
        // 6000 droprate.
        shark_ship_starting_health = float.Parse(g["shark_ship_starting_health"].ToString());
        shark_ship_health_increase = float.Parse(g["shark_ship_health_increase"].ToString());
        shark_ship_starting_damage = float.Parse(g["shark_ship_starting_damage"].ToString());
        shark_ship_damage_increase = float.Parse(g["shark_ship_damage_increase"].ToString());
        shark_ship_starting_walkspeed = float.Parse(g["shark_ship_starting_walkspeed"].ToString());
        shark_ship_walkspeed_increase = float.Parse(g["shark_ship_walkspeed_increase"].ToString());
        shark_ship_starting_ROF = float.Parse(g["shark_ship_starting_ROF"].ToString());
        shark_ship_ROF_increase = float.Parse(g["shark_ship_ROF_increase"].ToString());
        shark_ship_starting_droprate = float.Parse(g["shark_ship_starting_droprate"].ToString());
        shark_ship_droprate_increase = float.Parse(g["shark_ship_droprate_increase"].ToString());
        // Shark boat keys mirror the Harbour boat keys.
        shark_boat_starting_health = float.Parse(g["shark_boat_starting_health"].ToString());
        shark_boat_health_increase = float.Parse(g["shark_boat_health_increase"].ToString());
        shark_boat_starting_walkspeed = float.Parse(g["shark_boat_starting_walkspeed"].ToString());
        shark_boat_walkspeed_increase = float.Parse(g["shark_boat_walkspeed_increase"].ToString());
        #endregion

        #region Charge
        // Charge reads the same keys as Mines, with the charge_ prefix.
        charge_officer_starting_health = float.Parse(g["charge_officer_starting_health"].ToString());
        charge_officer_health_increase = float.Parse(g["charge_officer_health_increase"].ToString());
        charge_officer_starting_damage = float.Parse(g["charge_officer_starting_damage"].ToString());
        charge_officer_damage_increase = float.Parse(g["charge_officer_damage_increase"].ToString());
        charge_officer_starting_walkspeed = float.Parse(g["charge_officer_starting_walkspeed"].ToString());
        charge_officer_walkspeed_increase = float.Parse(g["charge_officer_walkspeed_increase"].ToString());
        charge_officer_starting_ROF = float.Parse(g["charge_officer_starting_ROF"].ToString());
        charge_officer_ROF_increase = float.Parse(g["charge_officer_ROF_increase"].ToString());
        charge_soldier_starting_health = float.Parse(g["charge_soldier_starting_health"].ToString());
        charge_soldier_health_increase = float.Parse(g["charge_soldier_health_increase"].ToString());
        charge_soldier_starting_damage = float.Parse(g["charge_soldier_starting_damage"].ToString());
        charge_soldier_damage_increase = float.Parse(g["charge_soldier_damage_increase"].ToString());
        charge_soldier_starting_walkspeed = float.Parse(g["charge_soldier_starting_walkspeed"].ToString());
        charge_soldier_walkspeed_increase = float.Parse(g["charge_soldier_walkspeed_increase"].ToString());
        charge_soldier_starting_ROF = float.Parse(g["charge_soldier_starting_ROF"].ToString());
        charge_soldier_ROF_increase = float.Parse(g["charge_soldier_ROF_increase"].ToString());
        charge_soldier_starting_runspeed = float.Parse(g["charge_soldier_starting_runspeed"].ToString());
        charge_soldier_runspeed_increase = float.Parse(g["charge_soldier_runspeed_increase"].ToString());
        // Charge cannon keys. Unlike Harbour and Shark, Charge reads cannon data.
        charge_cannon_starting_health = float.Parse(g["charge_cannon_starting_health"].ToString());
        charge_cannon_health_increase = float.Parse(g["charge_cannon_health_increase"].ToString());
        charge_cannon_starting_damage = float.Parse(g["charge_cannon_starting_damage"].ToString());
        charge_cannon_damage_increase = float.Parse(g["charge_cannon_damage_increase"].ToString());
        charge_cannon_starting_walkspeed = float.Parse(g["charge_cannon_starting_walkspeed"].ToString());
        charge_cannon_walkspeed_increase = float.Parse(g["charge_cannon_walkspeed_increase"].ToString());
        charge_cannon_starting_ROF = float.Parse(g["charge_cannon_starting_ROF"].ToString());
        charge_cannon_ROF_increase = float.Parse(g["charge_cannon_ROF_increase"].ToString());
        charge_cavalry_starting_health = float.Parse(g["charge_cavalry_starting_health"].ToString());
        charge_cavalry_starting_damage = float.Parse(g["charge_cavalry_starting_damage"].ToString());
        charge_cavalry_starting_walkspeed = float.Parse(g["charge_cavalry_starting_walkspeed"].ToString());
        charge_cavalry_starting_ROF = float.Parse(g["charge_cavalry_starting_ROF"].ToString());
        charge_cavalry_health_increase = float.Parse(g["charge_cavalry_health_increase"].ToString());
        charge_cavalry_damage_increase = float.Parse(g["charge_cavalry_damage_increase"].ToString());
        charge_cavalry_walkspeed_increase = float.Parse(g["charge_cavalry_walkspeed_increase"].ToString());
        charge_cavalry_ROF_increase = float.Parse(g["charge_cavalry_ROF_increase"].ToString());
        #endregion

        #region Hill
        // Hill reads the same keys as Mines, with the hill_ prefix.
        hill_officer_starting_health = float.Parse(g["hill_officer_starting_health"].ToString());
        hill_officer_health_increase = float.Parse(g["hill_officer_health_increase"].ToString());
        hill_officer_starting_damage = float.Parse(g["hill_officer_starting_damage"].ToString());
        hill_officer_damage_increase = float.Parse(g["hill_officer_damage_increase"].ToString());
        hill_officer_starting_walkspeed = float.Parse(g["hill_officer_starting_walkspeed"].ToString());
        hill_officer_walkspeed_increase = float.Parse(g["hill_officer_walkspeed_increase"].ToString());
        hill_officer_starting_ROF = float.Parse(g["hill_officer_starting_ROF"].ToString());
        hill_officer_ROF_increase = float.Parse(g["hill_officer_ROF_increase"].ToString());
        hill_soldier_starting_health = float.Parse(g["hill_soldier_starting_health"].ToString());
        hill_soldier_health_increase = float.Parse(g["hill_soldier_health_increase"].ToString());
        hill_soldier_starting_damage = float.Parse(g["hill_soldier_starting_damage"].ToString());
        hill_soldier_damage_increase = float.Parse(g["hill_soldier_damage_increase"].ToString());
        hill_soldier_starting_walkspeed = float.Parse(g["hill_soldier_starting_walkspeed"].ToString());
        hill_soldier_walkspeed_increase = float.Parse(g["hill_soldier_walkspeed_increase"].ToString());
        hill_soldier_starting_ROF = float.Parse(g["hill_soldier_starting_ROF"].ToString());
        hill_soldier_ROF_increase = float.Parse(g["hill_soldier_ROF_increase"].ToString());
        hill_soldier_starting_runspeed = float.Parse(g["hill_soldier_starting_runspeed"].ToString());
        hill_soldier_runspeed_increase = float.Parse(g["hill_soldier_runspeed_increase"].ToString());
        // Hill cannon keys, read in the same order as the other land maps.
        hill_cannon_starting_health = float.Parse(g["hill_cannon_starting_health"].ToString());
        hill_cannon_health_increase = float.Parse(g["hill_cannon_health_increase"].ToString());
        hill_cannon_starting_damage = float.Parse(g["hill_cannon_starting_damage"].ToString());
        hill_cannon_damage_increase = float.Parse(g["hill_cannon_damage_increase"].ToString());
        hill_cannon_starting_walkspeed = float.Parse(g["hill_cannon_starting_walkspeed"].ToString());
        hill_cannon_walkspeed_increase = float.Parse(g["hill_cannon_walkspeed_increase"].ToString());
        hill_cannon_starting_ROF = float.Parse(g["hill_cannon_starting_ROF"].ToString());
        hill_cannon_ROF_increase = float.Parse(g["hill_cannon_ROF_increase"].ToString());
        hill_cavalry_starting_health = float.Parse(g["hill_cavalry_starting_health"].ToString());
        hill_cavalry_starting_damage = float.Parse(g["hill_cavalry_starting_damage"].ToString());
        hill_cavalry_starting_walkspeed = float.Parse(g["hill_cavalry_starting_walkspeed"].ToString());
        hill_cavalry_starting_ROF = float.Parse(g["hill_cavalry_starting_ROF"].ToString());
        hill_cavalry_health_increase = float.Parse(g["hill_cavalry_health_increase"].ToString());
        hill_cavalry_damage_increase = float.Parse(g["hill_cavalry_damage_increase"].ToString());
        hill_cavalry_walkspeed_increase = float.Parse(g["hill_cavalry_walkspeed_increase"].ToString());
        // This is the last key read. Reaching it means every key above was present and parsed, so
        // the whole document was applied.
        hill_cavalry_ROF_increase = float.Parse(g["hill_cavalry_ROF_increase"].ToString());
        #endregion

    }

}
