using System;
using UnityEngine;

/// <summary>
/// Test overlay that writes straight into the shared Global tuning values. While the sliders are
/// shown, each frame's slider result becomes the live value.
/// </summary>
[Serializable]
public class DebugGui : MonoBehaviour
{
    /// <summary>
    /// Starts true, so the sliders are shown and active from the first frame.
    /// </summary>
    private bool isEnabled;

    public DebugGui()
    {
        this.isEnabled = true;
    }

    public virtual void Start()
    {
    }

    /// <summary>
    /// OnGUI can run several times per frame, once for each GUI event. Sliders only change values
    /// on input events, but every pass re-reads and re-clamps them.
    /// </summary>
    public virtual void OnGUI()
    {
        // The toggle is always drawn, so the overlay can be switched back on after hiding it.
        // Integer division: a 1280-wide screen puts it at x = 840.
        if (GUI.Button(new Rect((float) ((Screen.width / 2) + 200), (float) 10f, (float) 200f, (float) 20f), "Sliders: " + this.isEnabled))
        {
            this.isEnabled = !this.isEnabled;
        }
        // HorizontalSlider returns its value clamped to the given range. So while this block runs,
        // a value set elsewhere outside the range is pulled back in. For example, a
        // ship_current_health of 25000 becomes 20000.
        if (this.isEnabled)
        {
            // Left column, for officer, soldier and cannon. Each slider sits 20 px below its
            // matching label, such as label y 80 and slider y 100.
            Global.officer_current_health = GUI.HorizontalSlider(new Rect((float) 5, 100f, (float) 200, (float) 30), Global.officer_current_health, (float) 0f, (float) 1000f);
            Global.officer_current_damage = GUI.HorizontalSlider(new Rect((float) 5, 135f, (float) 200, (float) 30), Global.officer_current_damage, (float) 0f, (float) 50f);
            Global.officer_current_walkspeed = GUI.HorizontalSlider(new Rect((float) 5, 170f, (float) 200, (float) 30), Global.officer_current_walkspeed, (float) 0f, (float) 10f);
            Global.officer_current_ROF = GUI.HorizontalSlider(new Rect((float) 5, 205f, (float) 200, (float) 30), Global.officer_current_ROF, (float) 0f, (float) 10f);
            Global.soldier_current_health = GUI.HorizontalSlider(new Rect((float) 5, 260f, (float) 200, (float) 30), Global.soldier_current_health, (float) 0f, (float) 1000f);
            Global.soldier_current_damage = GUI.HorizontalSlider(new Rect((float) 5, 295f, (float) 200, (float) 30), Global.soldier_current_damage, (float) 0f, (float) 50f);
            Global.soldier_current_walkspeed = GUI.HorizontalSlider(new Rect((float) 5, 330f, (float) 200, (float) 30), Global.soldier_current_walkspeed, (float) 0f, (float) 10f);
            Global.soldier_current_ROF = GUI.HorizontalSlider(new Rect((float) 5, 365f, (float) 200, (float) 30), Global.soldier_current_ROF, (float) 0f, (float) 10f);
            Global.soldier_current_runspeed = GUI.HorizontalSlider(new Rect((float) 5, 400f, (float) 200, (float) 30), Global.soldier_current_runspeed, (float) 0f, (float) 10f);
            Global.cannon_current_health = GUI.HorizontalSlider(new Rect((float) 5, 450f, (float) 200, (float) 30), Global.cannon_current_health, (float) 0f, (float) 1000f);
            Global.cannon_current_damage = GUI.HorizontalSlider(new Rect((float) 5, 485f, (float) 200, (float) 30), Global.cannon_current_damage, (float) 0f, (float) 50f);
            Global.cannon_current_walkspeed = GUI.HorizontalSlider(new Rect((float) 5, 520f, (float) 200, (float) 30), Global.cannon_current_walkspeed, (float) 0f, (float) 10f);
            Global.cannon_current_ROF = GUI.HorizontalSlider(new Rect((float) 5, 550f, (float) 200, (float) 30), Global.cannon_current_ROF, (float) 0f, (float) 10f);
            // Middle column at x = 250, for cavalry, ship and boat. Cavalry and ship damage go to
            // 500, while the other damage sliders stop at 50.
            Global.cavalry_current_health = GUI.HorizontalSlider(new Rect((float) 250, 25f, (float) 200, (float) 30), Global.cavalry_current_health, (float) 0f, (float) 1000f);
            Global.cavalry_current_damage = GUI.HorizontalSlider(new Rect((float) 250, 60f, (float) 200, (float) 30), Global.cavalry_current_damage, (float) 0f, (float) 500f);
            Global.cavalry_current_walkspeed = GUI.HorizontalSlider(new Rect((float) 250, 95f, (float) 200, (float) 30), Global.cavalry_current_walkspeed, (float) 0f, (float) 10f);
            Global.ship_current_health = GUI.HorizontalSlider(new Rect((float) 250, 130f, (float) 200, (float) 30), Global.ship_current_health, (float) 0f, (float) 20000f);
            Global.ship_current_damage = GUI.HorizontalSlider(new Rect((float) 250, 165f, (float) 200, (float) 30), Global.ship_current_damage, (float) 0f, (float) 500f);
            Global.ship_current_walkspeed = GUI.HorizontalSlider(new Rect((float) 250, 200f, (float) 200, (float) 30), Global.ship_current_walkspeed, (float) 0f, (float) 20f);
            Global.ship_current_droprate = GUI.HorizontalSlider(new Rect((float) 250, 235f, (float) 200, (float) 30), Global.ship_current_droprate, (float) 0f, (float) 6000f);
            Global.boat_current_health = GUI.HorizontalSlider(new Rect((float) 250, 270f, (float) 200, (float) 30), Global.boat_current_health, (float) 0f, (float) 1000f);
            Global.boat_current_walkspeed = GUI.HorizontalSlider(new Rect((float) 250, 305f, (float) 200, (float) 30), Global.boat_current_walkspeed, (float) 0f, (float) 20f);
            // Right column, anchored 250 px from the right edge, so it follows the screen width.
            Global.player_total_health_current = GUI.HorizontalSlider(new Rect((float) (Screen.width - 250), (float) 30f, (float) 200, (float) 30), Global.player_total_health_current, (float) 0f, (float) 3000f);
            // The lower bound is 100, so enabling the sliders raises any explosion damage below
            // 100 to 100.
            Global.player_explosion_damage_current = GUI.HorizontalSlider(new Rect((float) (Screen.width - 250), (float) 60f, (float) 200, (float) 30), Global.player_explosion_damage_current, (float) 100f, (float) 500f);
            Global.player_explosion_radius_current = GUI.HorizontalSlider(new Rect((float) (Screen.width - 250), (float) 90f, (float) 200, (float) 30), Global.player_explosion_radius_current, (float) 0f, (float) 50f);
            // The range runs from 1 down to 0.1, so the left end gives 1 and dragging right lowers
            // the value.
            Global.player_ROF_current = GUI.HorizontalSlider(new Rect((float) (Screen.width - 250), (float) 120f, (float) 200, (float) 30), Global.player_ROF_current, (float) 1f, (float) 0.1f);
            Global.player_defence_current = GUI.HorizontalSlider(new Rect((float) (Screen.width - 250), (float) 150f, (float) 200, (float) 30), Global.player_defence_current, (float) 1f, (float) 0.1f);
            // Each click adds a fixed 100. There is no cap here.
            if (GUI.Button(new Rect((float) (Screen.width - 250), 170f, (float) 200, (float) 20), "Add more ammo + 100"))
                Global.player_ammo_amount += 100;
        }
        // The labels are drawn whether or not the sliders are enabled, so the values stay readable
        // with the sliders hidden.
        GUI.Label(new Rect((float) 5, 80f, (float) Screen.width, (float) 120f), "officerHP     " + Global.officer_current_health);
        GUI.Label(new Rect((float) 5, 115f, (float) Screen.width, (float) 120f), "officerDmg    " + Global.officer_current_damage);
        GUI.Label(new Rect((float) 5, 150f, (float) Screen.width, (float) 120f), "officerspeed  " + Global.officer_current_walkspeed);
        GUI.Label(new Rect((float) 5, 185f, (float) Screen.width, (float) 120f), "officerROF    " + Global.officer_current_ROF);
        GUI.Label(new Rect((float) 5, 240f, (float) Screen.width, (float) 120f), "soldierHP     " + Global.soldier_current_health);
        GUI.Label(new Rect((float) 5, 275f, (float) Screen.width, (float) 120f), "soldierDmg    " + Global.soldier_current_damage);
        GUI.Label(new Rect((float) 5, 310f, (float) Screen.width, (float) 120f), "soldierSpeed  " + Global.soldier_current_walkspeed);
        GUI.Label(new Rect((float) 5, 345f, (float) Screen.width, (float) 120f), "soldierROF    " + Global.soldier_current_ROF);
        GUI.Label(new Rect((float) 5, 380f, (float) Screen.width, (float) 120f), "soldierRunspd  " + Global.soldier_current_runspeed);
        GUI.Label(new Rect((float) 5, 430f, (float) Screen.width, (float) 120f), "cannonHP      " + Global.cannon_current_health);
        GUI.Label(new Rect((float) 5, 465f, (float) Screen.width, (float) 120f), "cannonDmg     " + Global.cannon_current_damage);
        GUI.Label(new Rect((float) 5, 500f, (float) Screen.width, (float) 120f), "cannonSpeed   " + Global.cannon_current_walkspeed);
        GUI.Label(new Rect((float) 5, 535f, (float) Screen.width, (float) 120f), "cannonROF     " + Global.cannon_current_ROF);
        GUI.Label(new Rect((float) 250, 5f, (float) Screen.width, (float) 120f), "cavalryHP     " + Global.cavalry_current_health);
        GUI.Label(new Rect((float) 250, 40f, (float) Screen.width, (float) 120f), "cavalryDmg    " + Global.cavalry_current_damage);
        GUI.Label(new Rect((float) 250, 75f, (float) Screen.width, (float) 120f), "cavalrySpeed  " + Global.cavalry_current_walkspeed);
        GUI.Label(new Rect((float) 250, 110f, (float) Screen.width, (float) 120f), "shipHP     " + Global.ship_current_health);
        GUI.Label(new Rect((float) 250, 145f, (float) Screen.width, (float) 120f), "shipDmg    " + Global.ship_current_damage);
        GUI.Label(new Rect((float) 250, 180f, (float) Screen.width, (float) 120f), "shipSpeed  " + Global.ship_current_walkspeed);
        GUI.Label(new Rect((float) 250, 215f, (float) Screen.width, (float) 120f), "shipDropr  " + Global.ship_current_droprate);
        GUI.Label(new Rect((float) 250, 250f, (float) Screen.width, (float) 120f), "boatHP     " + Global.boat_current_health);
        GUI.Label(new Rect((float) 250, 285f, (float) Screen.width, (float) 120f), "boatSpeed  " + Global.boat_current_walkspeed);
        GUI.Label(new Rect((float) (Screen.width - 250), 10f, (float) 200, (float) 20), "Total Player Health : " + Global.player_total_health_current);
        GUI.Label(new Rect((float) (Screen.width - 250), 40f, (float) 200, (float) 20), "Explosion Damage : " + Global.player_explosion_damage_current);
        GUI.Label(new Rect((float) (Screen.width - 250), 70f, (float) 200, (float) 20), "Explosion Radius : " + Global.player_explosion_radius_current);
        GUI.Label(new Rect((float) (Screen.width - 250), 100f, (float) 200, (float) 20), "ROF : " + Global.player_ROF_current);
        GUI.Label(new Rect((float) (Screen.width - 250), 130f, (float) 200, (float) 20), "Defence : " + Global.player_defence_current);
        // Coins and ammo are only displayed here. Besides the ammo button, the overlay has no
        // control that changes them.
        GUI.Label(new Rect((float) (Screen.width - 150), 350f, (float) 200, (float) 20), "coins  " + Global.player_cannon_coins);
        GUI.Label(new Rect((float) (Screen.width - 150), 370f, (float) 200, (float) 20), "ammo  " + Global.player_ammo_amount);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
