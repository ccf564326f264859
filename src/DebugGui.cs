/*
 * Draws a runtime tuning panel with Unity's immediate-mode GUI. The panel reads and writes unit
 * and player stats held as static fields on Global, so any code that reads those fields sees the
 * new values at once. A toggle button shows or hides the sliders and the ammo button. The value
 * labels and the coin and ammo readouts are drawn on every pass either way. Each slider sits a
 * fixed distance from its label, so moving one means moving the other.
 */
using System;
using UnityEngine;

[Serializable]
public class DebugGui : MonoBehaviour
{
    /// <summary>
    /// Decides only whether the sliders and ammo button are drawn. It starts true, so the panel
    /// opens with its sliders showing.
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
    /// Unity can call this several times per frame, once per GUI event. Each call both draws the
    /// controls and applies user input, which is why each stat field is read and assigned in the
    /// same expression.
    /// </summary>
    public virtual void OnGUI()
    {
        // Anchored 200 pixels right of screen centre, so on a 1280-wide screen it starts at x 840.
        // The caption prints the current flag, for example "Sliders: True".
        if (GUI.Button(new Rect((Screen.width / 2) + 200, 10f, 200f, 20f), "Sliders: " + this.isEnabled))
        {
            // GUI.Button returns true only for the event that completes a click, so one click
            // flips the flag once.
            this.isEnabled = !this.isEnabled;
        }
        if (this.isEnabled)
        {
            // Each slider takes the current Global value and returns the possibly dragged value,
            // which is written straight back. The last two arguments are the ends of the draggable
            // range, here 0 to 1000. Sliders sit 20 pixels below their labels, for example the
            // label at y 80 and this slider at y 100.
            Global.officer_current_health = GUI.HorizontalSlider(new Rect(5, 100f, 200, 30), Global.officer_current_health, 0f, 1000f);
            Global.officer_current_damage = GUI.HorizontalSlider(new Rect(5, 135f, 200, 30), Global.officer_current_damage, 0f, 50f);
            Global.officer_current_walkspeed = GUI.HorizontalSlider(new Rect(5, 170f, 200, 30), Global.officer_current_walkspeed, 0f, 10f);
            Global.officer_current_ROF = GUI.HorizontalSlider(new Rect(5, 205f, 200, 30), Global.officer_current_ROF, 0f, 10f);
            Global.soldier_current_health = GUI.HorizontalSlider(new Rect(5, 260f, 200, 30), Global.soldier_current_health, 0f, 1000f);
            Global.soldier_current_damage = GUI.HorizontalSlider(new Rect(5, 295f, 200, 30), Global.soldier_current_damage, 0f, 50f);
            Global.soldier_current_walkspeed = GUI.HorizontalSlider(new Rect(5, 330f, 200, 30), Global.soldier_current_walkspeed, 0f, 10f);
            Global.soldier_current_ROF = GUI.HorizontalSlider(new Rect(5, 365f, 200, 30), Global.soldier_current_ROF, 0f, 10f);
            Global.soldier_current_runspeed = GUI.HorizontalSlider(new Rect(5, 400f, 200, 30), Global.soldier_current_runspeed, 0f, 10f);
            Global.cannon_current_health = GUI.HorizontalSlider(new Rect(5, 450f, 200, 30), Global.cannon_current_health, 0f, 1000f);
            Global.cannon_current_damage = GUI.HorizontalSlider(new Rect(5, 485f, 200, 30), Global.cannon_current_damage, 0f, 50f);
            Global.cannon_current_walkspeed = GUI.HorizontalSlider(new Rect(5, 520f, 200, 30), Global.cannon_current_walkspeed, 0f, 10f);
            Global.cannon_current_ROF = GUI.HorizontalSlider(new Rect(5, 550f, 200, 30), Global.cannon_current_ROF, 0f, 10f);
            // The second column at x 250 starts near the top, with the cavalry, ship and boat
            // sliders in 35-pixel steps below their labels.
            Global.cavalry_current_health = GUI.HorizontalSlider(new Rect(250, 25f, 200, 30), Global.cavalry_current_health, 0f, 1000f);
            Global.cavalry_current_damage = GUI.HorizontalSlider(new Rect(250, 60f, 200, 30), Global.cavalry_current_damage, 0f, 500f);
            Global.cavalry_current_walkspeed = GUI.HorizontalSlider(new Rect(250, 95f, 200, 30), Global.cavalry_current_walkspeed, 0f, 10f);
            // Ship health can be dragged up to 20000, while the other units' health sliders stop
            // at 1000.
            Global.ship_current_health = GUI.HorizontalSlider(new Rect(250, 130f, 200, 30), Global.ship_current_health, 0f, 20000f);
            Global.ship_current_damage = GUI.HorizontalSlider(new Rect(250, 165f, 200, 30), Global.ship_current_damage, 0f, 500f);
            Global.ship_current_walkspeed = GUI.HorizontalSlider(new Rect(250, 200f, 200, 30), Global.ship_current_walkspeed, 0f, 20f);
            Global.ship_current_droprate = GUI.HorizontalSlider(new Rect(250, 235f, 200, 30), Global.ship_current_droprate, 0f, 6000f);
            Global.boat_current_health = GUI.HorizontalSlider(new Rect(250, 270f, 200, 30), Global.boat_current_health, 0f, 1000f);
            Global.boat_current_walkspeed = GUI.HorizontalSlider(new Rect(250, 305f, 200, 30), Global.boat_current_walkspeed, 0f, 20f);
            // This column is placed from the screen's right edge, so it follows resolution
            // changes. On a 1280-wide screen it starts at x 1030.
            Global.player_total_health_current = GUI.HorizontalSlider(new Rect(Screen.width - 250, 30f, 200, 30), Global.player_total_health_current, 0f, 3000f);
            // The range starts at 100, so dragging cannot take explosion damage below 100.
            Global.player_explosion_damage_current = GUI.HorizontalSlider(new Rect(Screen.width - 250, 60f, 200, 30), Global.player_explosion_damage_current, 100f, 500f);
            Global.player_explosion_radius_current = GUI.HorizontalSlider(new Rect(Screen.width - 250, 90f, 200, 30), Global.player_explosion_radius_current, 0f, 50f);
            Global.player_ROF_current = GUI.HorizontalSlider(new Rect(Screen.width - 250, 120f, 200, 30), Global.player_ROF_current, 1f, 0.1f);
            Global.player_defence_current = GUI.HorizontalSlider(new Rect(Screen.width - 250, 150f, 200, 30), Global.player_defence_current, 1f, 0.1f);
            // Each click adds 100 to the ammo count, with no upper bound here.
            if (GUI.Button(new Rect(Screen.width - 250, 170f, 200, 20), "Add more ammo + 100"))
                Global.player_ammo_amount += 100;
        }
        // Labels are drawn even when the sliders are hidden, so current values stay visible.
        GUI.Label(new Rect(5, 80f, Screen.width, 120f), "officerHP     " + Global.officer_current_health);
        GUI.Label(new Rect(5, 115f, Screen.width, 120f), "officerDmg    " + Global.officer_current_damage);
        GUI.Label(new Rect(5, 150f, Screen.width, 120f), "officerspeed  " + Global.officer_current_walkspeed);
        GUI.Label(new Rect(5, 185f, Screen.width, 120f), "officerROF    " + Global.officer_current_ROF);
        GUI.Label(new Rect(5, 240f, Screen.width, 120f), "soldierHP     " + Global.soldier_current_health);
        GUI.Label(new Rect(5, 275f, Screen.width, 120f), "soldierDmg    " + Global.soldier_current_damage);
        GUI.Label(new Rect(5, 310f, Screen.width, 120f), "soldierSpeed  " + Global.soldier_current_walkspeed);
        GUI.Label(new Rect(5, 345f, Screen.width, 120f), "soldierROF    " + Global.soldier_current_ROF);
        GUI.Label(new Rect(5, 380f, Screen.width, 120f), "soldierRunspd  " + Global.soldier_current_runspeed);
        GUI.Label(new Rect(5, 430f, Screen.width, 120f), "cannonHP      " + Global.cannon_current_health);
        GUI.Label(new Rect(5, 465f, Screen.width, 120f), "cannonDmg     " + Global.cannon_current_damage);
        GUI.Label(new Rect(5, 500f, Screen.width, 120f), "cannonSpeed   " + Global.cannon_current_walkspeed);
        GUI.Label(new Rect(5, 535f, Screen.width, 120f), "cannonROF     " + Global.cannon_current_ROF);
        GUI.Label(new Rect(250, 5f, Screen.width, 120f), "cavalryHP     " + Global.cavalry_current_health);
        GUI.Label(new Rect(250, 40f, Screen.width, 120f), "cavalryDmg    " + Global.cavalry_current_damage);
        GUI.Label(new Rect(250, 75f, Screen.width, 120f), "cavalrySpeed  " + Global.cavalry_current_walkspeed);
        GUI.Label(new Rect(250, 110f, Screen.width, 120f), "shipHP     " + Global.ship_current_health);
        GUI.Label(new Rect(250, 145f, Screen.width, 120f), "shipDmg    " + Global.ship_current_damage);
        GUI.Label(new Rect(250, 180f, Screen.width, 120f), "shipSpeed  " + Global.ship_current_walkspeed);
        GUI.Label(new Rect(250, 215f, Screen.width, 120f), "shipDropr  " + Global.ship_current_droprate);
        GUI.Label(new Rect(250, 250f, Screen.width, 120f), "boatHP     " + Global.boat_current_health);
        GUI.Label(new Rect(250, 285f, Screen.width, 120f), "boatSpeed  " + Global.boat_current_walkspeed);
        // Right-column labels sit 20 pixels above their sliders, for example this label at y 10
        // and the health slider at y 30.
        GUI.Label(new Rect(Screen.width - 250, 10f, 200, 20), "Total Player Health : " + Global.player_total_health_current);
        GUI.Label(new Rect(Screen.width - 250, 40f, 200, 20), "Explosion Damage : " + Global.player_explosion_damage_current);
        GUI.Label(new Rect(Screen.width - 250, 70f, 200, 20), "Explosion Radius : " + Global.player_explosion_radius_current);
        GUI.Label(new Rect(Screen.width - 250, 100f, 200, 20), "ROF : " + Global.player_ROF_current);
        GUI.Label(new Rect(Screen.width - 250, 130f, 200, 20), "Defence : " + Global.player_defence_current);
        // Coins are only displayed here. Ammo changes only through the button above.
        GUI.Label(new Rect(Screen.width - 150, 350f, 200, 20), "coins  " + Global.player_cannon_coins);
        GUI.Label(new Rect(Screen.width - 150, 370f, 200, 20), "ammo  " + Global.player_ammo_amount);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
