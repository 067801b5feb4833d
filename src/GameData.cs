/*
 * Holds a player's saved progress as plain public fields: a money amount, lists of owned liveries
 * and parts, and two integer counters.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData {
    public int player_money = 0;
    public List<int> player_liveries;

    public int player_upgrade_shd = 0;
    public int player_buy_sdd = 0;
    public List<int> player_velg;
    public List<int> player_bumper_depan;
    public List<int> player_bumper_belakang;
    public List<int> player_strobe;
    public List<int> player_klakson;
    public List<int> player_telolet;
}
