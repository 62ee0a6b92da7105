/*
 * Builds and runs the enemy spawn schedule for an RGame. SpawnLevel picks one of fifty level
 * tables from the wave or challenge number. It writes that table's intervals, group sizes, goals
 * and d_ factors into shared fields, scales them for repeat passes, practice and a 0.95 trim, and
 * seeds one countdown per enemy type index. On each call, Update derives an accelerator from kill
 * progress or challenge speed and the enemy count, then drains the countdowns. For each enabled
 * type whose countdown runs out, it re-rolls the countdown and calls a Spawn method that places
 * enemies through game.enemy_manager.
 */
using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// Only spawn_acc_max, corner_offset and the five group sizes are kept on this object. Every
    /// other level setting is written onto game, so any reader of those fields sees whichever table
    /// SpawnLevel applied last.
    /// </summary>
    public class SpawnManager
    {
        /// <summary>
        /// Shared game state, set once in the constructor. Every table, timer step and spawn call
        /// reads or writes through it.
        /// </summary>
        public RGame game;
        /// <summary>
        /// One countdown per enemy type index 0 to 9, paired with game.d_enemy_spawn[i]. Update
        /// converts between index and EnemyType with plain casts, so slot i belongs to the enum
        /// value i, and only these ten slots are ever visited.
        /// </summary>
        public float[] enemy_timer = new float[10];
        /// <summary>
        /// spawn_acc multiplies how fast the countdowns drain and is rebuilt on each Update call.
        /// spawn_acc_max is the upper endpoint handed to WeightedAverage. spawn_mod is the
        /// population factor folded into spawn_acc. spawn_acc_bonus is added to both wave-mode
        /// endpoints at 0.1 per pass beyond wave 40, for example 0.2 on wave 61.
        /// </summary>
        public float spawn_acc = 1f, spawn_acc_max = 1f, spawn_mod = 1f, spawn_acc_bonus;
        //Level specific
        public float corner_offset = 70;
        /// <summary>
        /// Enemies per spawn event for each grouped type. They start at 1, and every level table
        /// overwrites all five. Swarm and mine sizes also set the scatter radius, and
        /// group_size_creeper also decides how many whirlies a chain-mode whirly spawn makes.
        /// </summary>
        public int group_size_creeper = 1;
        public int group_size_swarm = 1;
        public int group_size_mine = 1;
        public int group_size_mini = 1;
        public int group_size_reflector = 1;
        
        /// <summary>
        /// While true, Update returns at once, which freezes both the accelerator and every
        /// countdown, so nothing spawns. SpawnLevel clears it at the start of each level.
        /// </summary>
        public bool chain_stop;

        /// <summary>
        /// Keeps the game reference only. The countdowns stay at their default zeros until
        /// SpawnLevel or SetLevelSize rolls them.
        /// </summary>
        public SpawnManager(RGame g)
        {
            game = g;
        }

        #region Levels

        /// <summary>
        /// Each level table writes the same set of values: d_kill_goal, spawn_acc_max, four d_
        /// movement factors, a base interval in game.d_enemy_spawn for each of ten enemy types,
        /// five group sizes, d_bomb_goal and d_max_enemies. An interval of -1 switches a type off,
        /// because Update spawns only when the entry is above 0. Here only swarms are on: eight per
        /// event, with each fresh countdown drawn from 1 to 1.25 before the accelerator.
        /// </summary>
        public void Level1() {
            game.d_kill_goal = 150;
            // Update passes 1 and this value, each plus any repeat-pass bonus, to WeightedAverage
            // with kill progress as the weight. Every wave table from 1 to 40 uses 1.6.
            spawn_acc_max = 1.6f;
            // These factors of 1 are changed by SpawnLevel afterwards. It lifts d_player_move from
            // 1 to 1.15 and then trims all four by 0.95, so this wave plays with 1.0925 for the
            // player and 0.95 for enemies.
            game.d_player_move = 1f;
            game.d_enemy_move = 1f;
            game.d_enemy_turn = 1f;
            game.d_proj_move = 1f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 1f;
            // SpawnSwarm scatters each of the eight members 8 to 16 units from its corner point.
            group_size_swarm = 8;

            // -1 fails Update's above-zero test, so meteors never spawn in this level, even though
            // their countdown is still drained on each call.
            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            // Sizes are written for disabled types too, so no group size carries over from an
            // earlier level.
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            // Nothing else in this class reads d_bomb_goal or d_max_enemies. d_kill_goal is the
            // value that feeds back, as the progress weight in Update and as the base of
            // multiplier_spawn.
            game.d_bomb_goal = 100;
            game.d_max_enemies = 150;
        }

        /// <summary>
        /// Minis only, in groups of five at 0.35, the shortest base interval among levels 1 to 5.
        /// Each mini gets its own random position rather than joining a cluster.
        /// </summary>
        public void Level2() {
            game.d_kill_goal = 150;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1f;
            game.d_enemy_move = 1f;
            game.d_enemy_turn = 1f;
            game.d_proj_move = 1f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 5;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            // A fresh mini countdown lasts 0.35 to 0.4375 before the accelerator, so mini groups
            // arrive nearly three times as often as Level1's swarms.
            game.d_enemy_spawn[(int)EnemyType.MINI] = 0.35f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 100;
            game.d_max_enemies = 150;
        }




        /// <summary>
        /// Meteors only, at a 0.8 interval, as single spawns because SpawnMeteor has no group size.
        /// The bomb goal rises to 110.
        /// </summary>
        public void Level3() {
            game.d_kill_goal = 150;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1f;
            game.d_enemy_move = 1f;
            game.d_enemy_turn = 1f;
            game.d_proj_move = 1f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = 0.8f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 110;
            game.d_max_enemies = 150;
        }

        /// <summary>
        /// Creepers only, at 0.75, ten per event lined along one pair of arena edges. The kill goal
        /// rises to 200.
        /// </summary>
        public void Level4() {
            game.d_kill_goal = 200;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1f;
            game.d_enemy_move = 1f;
            game.d_enemy_turn = 1f;
            game.d_proj_move = 1f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 5;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = 0.75f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 110;
            game.d_max_enemies = 150;
        }

        /// <summary>
        /// First mixed table: swarms of seven at 1 and minis in groups of six at 0.8, with the kill
        /// goal at 350. The two countdowns run independently, so both types can fire on the same
        /// Update call.
        /// </summary>
        public void Level5() {
            game.d_kill_goal = 350;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1f;
            game.d_enemy_move = 1f;
            game.d_enemy_turn = 1f;
            game.d_proj_move = 1f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 1f;
            group_size_swarm = 7;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 5;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 1;

            game.d_enemy_spawn[(int)EnemyType.MINI] = 0.8f;
            group_size_mini = 6;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 110;
            game.d_max_enemies = 150;
        }

        /// <summary>
        /// The movement factors step up here for the first time (player 1.1, enemy 1.15, turn 1.1,
        /// projectile 1.05), and d_max_enemies rises to 170. Meteors spawn at 1 and creepers in
        /// tens at 1.2. SpawnLevel later lifts the 1.1 player factor to 1.2, and the 0.95 trim then
        /// gives 1.14.
        /// </summary>
        public void Level6() {
            game.d_kill_goal = 450;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.1f;
            game.d_enemy_move = 1.15f;
            game.d_enemy_turn = 1.1f;
            game.d_proj_move = 1.05f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = 1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 6;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = 1.2f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 120;
            game.d_max_enemies = 170;
        }

        /// <summary>
        /// Shields only, as single spawns at 0.3, with the kill goal back down to 300.
        /// </summary>
        public void Level7() {
            game.d_kill_goal = 300;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.1f;
            game.d_enemy_move = 1.15f;
            game.d_enemy_turn = 1.1f;
            game.d_proj_move = 1.05f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 4;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = 0.3f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 120;
            game.d_max_enemies = 170;
        }

        /// <summary>
        /// Spinners only, at 0.6. SpawnSpinner uses the largest inset of the placement calls,
        /// corner_offset + 80.
        /// </summary>
        public void Level8() {
            game.d_kill_goal = 300;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.1f;
            game.d_enemy_move = 1.15f;
            game.d_enemy_turn = 1.1f;
            game.d_proj_move = 1.05f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = 0.6f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 120;
            game.d_max_enemies = 170;
        }

        /// <summary>
        /// Reflectors only, three per event at 1, with a kill goal of 50. The kill-progress weight
        /// in Update therefore reaches 1 after 50 kills, far sooner than in the neighbouring
        /// levels.
        /// </summary>
        public void Level9() {
            game.d_kill_goal = 50;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.1f;
            game.d_enemy_move = 1.15f;
            game.d_enemy_turn = 1.1f;
            game.d_proj_move = 1.05f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = 1f;
            group_size_reflector = 3;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 120;
            game.d_max_enemies = 170;
        }

        /// <summary>
        /// Single shields at 0.8 and single spinners at 1, with a kill goal of 500.
        /// </summary>
        public void Level10() {
            game.d_kill_goal = 500;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.1f;
            game.d_enemy_move = 1.15f;
            game.d_enemy_turn = 1.1f;
            game.d_proj_move = 1.05f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 15;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = 0.8f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = 1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 120;
            game.d_max_enemies = 170;
        }

        /// <summary>
        /// The movement factors step to 1.2, 1.3, 1.2 and 1.1. Swarms of twelve spawn at 2.5,
        /// meteors at 2.2 and reflector pairs at 4; these are the longest wave-mode intervals so
        /// far. The bomb goal is 130 and the cap 180.
        /// </summary>
        public void Level11() {
            game.d_kill_goal = 450;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.2f;
            game.d_enemy_move = 1.3f;
            game.d_enemy_turn = 1.2f;
            game.d_proj_move = 1.1f;
            // Twelve swarm members scatter 12 to 24 units from their corner point.
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 2.5f;
            group_size_swarm = 12;
            game.d_enemy_spawn[(int)EnemyType.METEOR] = 2.2f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            // The int literal 4 converts to 4f, so each reflector countdown is drawn from 4 to 5.
            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = 4;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 130;
            game.d_max_enemies = 180;
        }

        /// <summary>
        /// Bullets only, at 0.09, so a fresh countdown lasts 0.09 to 0.1125. Among all tables, only
        /// Level22's 0.05 is shorter.
        /// </summary>
        public void Level12() {
            game.d_kill_goal = 350;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.2f;
            game.d_enemy_move = 1.3f;
            game.d_enemy_turn = 1.2f;
            game.d_proj_move = 1.1f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = 0.09f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 130;
            game.d_max_enemies = 180;
        }

        /// <summary>
        /// Swarms of seven at 0.85 plus mines in groups of ten at 1.8. The larger mine group also
        /// widens the mine scatter to 10 to 20 units.
        /// </summary>
        public void Level13() {
            game.d_kill_goal = 250;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.2f;
            game.d_enemy_move = 1.3f;
            game.d_enemy_turn = 1.2f;
            game.d_proj_move = 1.1f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 0.85f;
            group_size_swarm = 7;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = 1.8f;
            group_size_mine = 10;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 130;
            game.d_max_enemies = 180;
        }

        /// <summary>
        /// Meteors at 1 and whirlies at 2. Outside chain mode, SpawnWhirly places one whirly per
        /// event.
        /// </summary>
        public void Level14() {
            game.d_kill_goal = 250;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.2f;
            game.d_enemy_move = 1.3f;
            game.d_enemy_turn = 1.2f;
            game.d_proj_move = 1.1f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = 1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 10;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = 2f;

            game.d_bomb_goal = 130;
            game.d_max_enemies = 180;
        }

        /// <summary>
        /// Mines in eights at 5.5, bullets at 0.15 and whirlies at 3. Single bullets make up most
        /// events, while mine groups arrive rarely.
        /// </summary>
        public void Level15() {
            game.d_kill_goal = 300;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.2f;
            game.d_enemy_move = 1.3f;
            game.d_enemy_turn = 1.2f;
            game.d_proj_move = 1.1f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = 5.5f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = 0.15f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = 3f;

            game.d_bomb_goal = 130;
            game.d_max_enemies = 180;
        }

        /// <summary>
        /// The movement factors rise to 1.3, 1.45, 1.3 and 1.15, with kill goal 500, bomb goal 140
        /// and cap 190. Creepers come in eights at 0.5 and reflectors in threes at 2. The 1.3
        /// player factor is above every boost band in SpawnLevel, so from this table on only the
        /// trims change it.
        /// </summary>
        public void Level16() {
            game.d_kill_goal = 500;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.3f;
            game.d_enemy_move = 1.45f;
            game.d_enemy_turn = 1.3f;
            game.d_proj_move = 1.15f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = 0.5f;
            group_size_creeper = 8;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = 2f;
            group_size_reflector = 3;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 140;
            game.d_max_enemies = 190;
        }

        /// <summary>
        /// Swarms of five at 0.6 and single shields at 0.6, with a kill goal of 500.
        /// </summary>
        public void Level17() {
            game.d_kill_goal = 500;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.3f;
            game.d_enemy_move = 1.45f;
            game.d_enemy_turn = 1.3f;
            game.d_proj_move = 1.15f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 0.6f;
            group_size_swarm = 5;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = 0.6f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 140;
            game.d_max_enemies = 190;
        }

        /// <summary>
        /// Enemy movement is 1.55 here, against 1.45 in the tables on either side. Meteors spawn at
        /// 1 and bullets at 0.12.
        /// </summary>
        public void Level18() {
            game.d_kill_goal = 450;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.3f;
            game.d_enemy_move = 1.55f;
            game.d_enemy_turn = 1.3f;
            game.d_proj_move = 1.15f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = 1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = 0.12f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 140;
            game.d_max_enemies = 190;
        }

        /// <summary>
        /// Kill goal 600. Minis come in groups of eight at 0.8 and spinners at 0.7.
        /// </summary>
        public void Level19() {
            game.d_kill_goal = 600;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.3f;
            game.d_enemy_move = 1.45f;
            game.d_enemy_turn = 1.3f;
            game.d_proj_move = 1.15f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = 0.8f;
            group_size_mini = 8;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = 0.7f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 140;
            game.d_max_enemies = 190;
        }

        /// <summary>
        /// Four active types: swarms of ten at 2.4, mines in eights at 5, creepers in tens at 2 and
        /// bullets at 0.25.
        /// </summary>
        public void Level20() {
            game.d_kill_goal = 600;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.3f;
            game.d_enemy_move = 1.45f;
            game.d_enemy_turn = 1.3f;
            game.d_proj_move = 1.15f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 2.4f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = 5f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = 2f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = 0.25f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 140;
            game.d_max_enemies = 190;
        }

        /// <summary>
        /// The movement factors step to 1.4, 1.6, 1.4 and 1.2, and the cap rises to 200. Creepers
        /// come in twelves at 0.5, with a kill goal of 700. Tables 21 to 40 are the block
        /// SpawnLevel cycles through past wave 40, and wave 41 runs this table again with part_num
        /// 1. Level1 to Level20 therefore serve waves 1 to 20 only.
        /// </summary>
        public void Level21() {
            game.d_kill_goal = 700;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.4f;
            game.d_enemy_move = 1.6f;
            game.d_enemy_turn = 1.4f;
            game.d_proj_move = 1.2f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = 0.5f;
            group_size_creeper = 12;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 3;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 140;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// Bullets only, at 0.05, the shortest base interval in any table. A fresh countdown lasts
        /// 0.05 to 0.0625, twenty times shorter than a type at interval 1. The bomb goal becomes
        /// 150 and stays there through Level40.
        /// </summary>
        public void Level22() {
            game.d_kill_goal = 500;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.4f;
            game.d_enemy_move = 1.6f;
            game.d_enemy_turn = 1.4f;
            game.d_proj_move = 1.2f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = 0.05f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// Single shields at 0.15, with a kill goal of 700.
        /// </summary>
        public void Level23() {
            game.d_kill_goal = 700;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.4f;
            game.d_enemy_move = 1.6f;
            game.d_enemy_turn = 1.4f;
            game.d_proj_move = 1.2f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 20;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 8;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 3;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = 0.15f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// Swarms of five at 0.3 are the only active type. Each swarm scatters 5 to 10 units from
        /// its corner point.
        /// </summary>
        public void Level24() {
            game.d_kill_goal = 700;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.4f;
            game.d_enemy_move = 1.6f;
            game.d_enemy_turn = 1.4f;
            game.d_proj_move = 1.2f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 0.3f;
            group_size_swarm = 5;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 1;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// Mines in eights at 3, creepers in tens at 0.6 and minis in fives at 1.
        /// </summary>
        public void Level25() {
            game.d_kill_goal = 700;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.4f;
            game.d_enemy_move = 1.6f;
            game.d_enemy_turn = 1.4f;
            game.d_proj_move = 1.2f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = 3f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = 0.6f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = 1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// The movement factors step by 0.025 to 1.425, 1.65, 1.425 and 1.225. Minis come in fours
        /// at 0.5, shields at 0.5 and whirlies at 1.2.
        /// </summary>
        public void Level26() {
            game.d_kill_goal = 600;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.425f;
            game.d_enemy_move = 1.65f;
            game.d_enemy_turn = 1.425f;
            game.d_proj_move = 1.225f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = 0.5f;
            group_size_mini = 4;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = 0.5f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = 1.2f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// Meteors at 1, creepers in eights at 2 and single reflectors at 1.5, with a kill goal of
        /// 500.
        /// </summary>
        public void Level27() {
            game.d_kill_goal = 500;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.425f;
            game.d_enemy_move = 1.65f;
            game.d_enemy_turn = 1.425f;
            game.d_proj_move = 1.225f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = 1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 15;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = 2f;
            group_size_creeper = 8;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = 1.5f;
            group_size_reflector = 1;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// Swarms of 25 at 1.8, the largest group size in any table, plus mines in eights at 3.75,
        /// with a kill goal of 750.
        /// </summary>
        public void Level28() {
            game.d_kill_goal = 750;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.425f;
            game.d_enemy_move = 1.65f;
            game.d_enemy_turn = 1.425f;
            game.d_proj_move = 1.225f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 1.8f;
            // Each swarm of 25 scatters its members 25 to 50 units from the corner point.
            group_size_swarm = 25;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = 3.75f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// Creepers in tens at 1 and bullets at 0.15, with a kill goal of 600.
        /// </summary>
        public void Level29() {
            game.d_kill_goal = 600;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.425f;
            game.d_enemy_move = 1.65f;
            game.d_enemy_turn = 1.425f;
            game.d_proj_move = 1.225f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = 1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = 0.15f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// Meteors at 0.4, mines in fours at 6 and whirlies at 0.8, with a kill goal of 400.
        /// </summary>
        public void Level30() {
            game.d_kill_goal = 400;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.425f;
            game.d_enemy_move = 1.65f;
            game.d_enemy_turn = 1.425f;
            game.d_proj_move = 1.23f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = 0.4f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = 6f;
            group_size_mine = 4;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = 0.8f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// The movement factors step to 1.45, 1.7, 1.45 and 1.25. Swarms of nine spawn at 1.1 and
        /// spinners at 0.8, with a kill goal of 750.
        /// </summary>
        public void Level31() {
            game.d_kill_goal = 750;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.45f;
            game.d_enemy_move = 1.7f;
            game.d_enemy_turn = 1.45f;
            game.d_proj_move = 1.25f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 1.1f;
            group_size_swarm = 9;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = 0.8f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// Reflector pairs at 1 and shields at 0.3, with a kill goal of 600.
        /// </summary>
        public void Level32() {
            game.d_kill_goal = 600;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.45f;
            game.d_enemy_move = 1.7f;
            game.d_enemy_turn = 1.45f;
            game.d_proj_move = 1.25f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = 1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = 0.3f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// Swarms of ten at 1 and bullets at 0.13, with a kill goal of 800.
        /// </summary>
        public void Level33() {
            game.d_kill_goal = 800;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.45f;
            game.d_enemy_move = 1.7f;
            game.d_enemy_turn = 1.45f;
            game.d_proj_move = 1.25f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = 0.13f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// Creepers in fives at 1, spinners at 0.55 and whirlies at 4.5. A whirly countdown
        /// therefore lasts 4.5 to 5.625 before the accelerator.
        /// </summary>
        public void Level34() {
            game.d_kill_goal = 700;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.45f;
            game.d_enemy_move = 1.7f;
            game.d_enemy_turn = 1.45f;
            game.d_proj_move = 1.25f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = 1f;
            group_size_creeper = 5;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = 0.55f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = 4.5f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// Mines in eights at 3, minis in fives at 1 and shields at 0.4.
        /// </summary>
        public void Level35() {
            game.d_kill_goal = 700;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.45f;
            game.d_enemy_move = 1.7f;
            game.d_enemy_turn = 1.45f;
            game.d_proj_move = 1.25f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = 3f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = 1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = 0.4f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// The movement factors step to 1.475, 1.75, 1.475 and 1.275. Swarms of ten spawn at 1.4
        /// and meteors at 1, with a kill goal of 800.
        /// </summary>
        public void Level36() {
            game.d_kill_goal = 800;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.475f;
            game.d_enemy_move = 1.75f;
            game.d_enemy_turn = 1.475f;
            game.d_proj_move = 1.275f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 1.4f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = 1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 10;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// Meteors at 2, minis in tens at 1 and whirlies at 0.9. Each mini is placed independently,
        /// so one mini event adds ten enemies spread across the arena.
        /// </summary>
        public void Level37() {
            game.d_kill_goal = 600;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.475f;
            game.d_enemy_move = 1.75f;
            game.d_enemy_turn = 1.475f;
            game.d_proj_move = 1.275f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = 2f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = 1f;
            group_size_mini = 10;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = 0.9f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// Spinners at 0.6 and bullets at 0.1, with a kill goal of 700.
        /// </summary>
        public void Level38() {
            game.d_kill_goal = 700;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.475f;
            game.d_enemy_move = 1.75f;
            game.d_enemy_turn = 1.475f;
            game.d_proj_move = 1.275f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = 0.6f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = 0.1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// Swarms of eight at 1.2, creepers in tens at 1.1 and reflectors in fives at 2, with a
        /// kill goal of 650.
        /// </summary>
        public void Level39() {
            game.d_kill_goal = 650;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.475f;
            game.d_enemy_move = 1.75f;
            game.d_enemy_turn = 1.475f;
            game.d_proj_move = 1.275f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 1.2f;
            group_size_swarm = 8;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = 1.1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = 2f;
            group_size_reflector = 5;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }

        /// <summary>
        /// At 850, this is the highest kill goal of the wave tables. Swarms of ten spawn at 1,
        /// mines in threes at 5 and spinners at 1. Wave 40 reaches this table directly, and wave 60
        /// also lands here with part_num 1.
        /// </summary>
        public void Level40() {
            game.d_kill_goal = 850;
            spawn_acc_max = 1.6f;
            game.d_player_move = 1.475f;
            game.d_enemy_move = 1.75f;
            game.d_enemy_turn = 1.475f;
            game.d_proj_move = 1.275f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = 5f;
            group_size_mine = 3;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 1;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = 1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 200;
        }
        #endregion levels

        #region Challenge Levels

        #region Timed
        /// <summary>
        /// Challenge tables also write d_*_max values. SpawnLevel copies the starting factors into
        /// the _min values, and ScaleChallenge uses both as endpoints. They set d_kill_goal to 1,
        /// because Update's challenge branch weights by game.c_speed, not by kills. This is timed
        /// challenge 0: swarms of five at 0.35 and single whirlies at 12.
        /// </summary>
        public void Level41() {
            game.d_kill_goal = 1;
            // Challenge spawn_acc_max values run from 2 to 3.2, above the wave tables' 1.6. Update
            // pairs this value with 1 under the c_speed weight.
            spawn_acc_max = 2.5f;
            game.d_player_move = 1.4f;
            game.d_enemy_move = 1.5f;
            game.d_enemy_turn = 1.2f;
            game.d_proj_move = 1.2f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 0.35f;
            group_size_swarm = 5;
            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;
            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 4;
            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;
            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;
            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;
            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;
            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;
            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;
            // At 12, a whirly countdown lasts 12 to 15 before the accelerator, so whirlies stay
            // rare next to the 0.35 swarms.
            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = 12f;


            game.d_bomb_goal = 200;
            game.d_max_enemies = 210;
            // d_enemy_turn_max equals the starting d_enemy_turn of 1.2, so enemy turning is the
            // same at both ends of the ScaleChallenge range.
            game.d_player_move_max = 1.9f;
            game.d_enemy_move_max = 2.5f;
            game.d_enemy_turn_max = 1.2f;
            game.d_proj_move_max = 1.5f;
        }

        /// <summary>
        /// Timed challenge 1: creepers in fives at 1.25, spinners at 1.25 and bullets at 0.3. Enemy
        /// movement runs from 1.8 up to 2.7, and spawn_acc_max is 3.
        /// </summary>
        public void Level42() {
            game.d_kill_goal = 1;
            spawn_acc_max = 3f;
            game.d_player_move = 1.3f;
            game.d_enemy_move = 1.8f;
            game.d_enemy_turn = 1.4f;
            game.d_proj_move = 1.2f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = 1.25f;
            group_size_creeper = 5;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = 1.25f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = 0.3f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 200;
            game.d_max_enemies = 210;
            game.d_player_move_max = 1.8f;
            game.d_enemy_move_max = 2.7f;
            game.d_enemy_turn_max = 2f;
            game.d_proj_move_max = 1.5f;
        }

        /// <summary>
        /// Timed challenge 2: meteors at 2, mines in eights at 8 and shields at 0.4, with a bomb
        /// goal of 100. Enemy turn is 1 at both ends of the range.
        /// </summary>
        public void Level43() {
            game.d_kill_goal = 1;
            spawn_acc_max = 3.2f;
            game.d_player_move = 1.3f;
            game.d_enemy_move = 1.6f;
            game.d_enemy_turn = 1f;
            game.d_proj_move = 1.2f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = 2f;


            // Mine countdowns of 8 to 10 make this the longest mine interval in any table.
            game.d_enemy_spawn[(int)EnemyType.MINE] = 8f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 3;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = 0.4f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 100;
            game.d_max_enemies = 210;
            game.d_player_move_max = 1.8f;
            game.d_enemy_move_max = 2.3f;
            game.d_enemy_turn_max = 1f;
            game.d_proj_move_max = 1.5f;
        }

        /// <summary>
        /// Timed challenge 3: meteors at 0.7, bullets at 0.12 and whirlies at 2.5. Enemy turning
        /// can rise from 1.4 to 2, while the player range is only 1.15 to 1.5.
        /// </summary>
        public void Level44() {
            game.d_kill_goal = 1;
            spawn_acc_max = 3.2f;
            game.d_player_move = 1.15f;
            game.d_enemy_move = 1.4f;
            game.d_enemy_turn = 1.4f;
            game.d_proj_move = 1.3f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = 0.7f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 3;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 1;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 3;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = 0.12f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = 2.5f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 210;
            game.d_player_move_max = 1.5f;
            game.d_enemy_move_max = 2.3f;
            game.d_enemy_turn_max = 2f;
            game.d_proj_move_max = 1.5f;
        }

        /// <summary>
        /// Timed challenge 4: swarms of fifteen at 3.5, mines in fives at 4.5 and creepers in tens
        /// at 1.75. The player ceiling of 2 is the highest in any table.
        /// </summary>
        public void Level45() {
            game.d_kill_goal = 1;
            spawn_acc_max = 3f;
            game.d_player_move = 1.6f;
            game.d_enemy_move = 1.8f;
            game.d_enemy_turn = 1.6f;
            game.d_proj_move = 1.3f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 3.5f;
            group_size_swarm = 15;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = 4.5f;
            group_size_mine = 5;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = 1.75f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 200;
            game.d_max_enemies = 210;
            game.d_player_move_max = 2f;
            game.d_enemy_move_max = 2.5f;
            game.d_enemy_turn_max = 1.8f;
            game.d_proj_move_max = 1.5f;
        }
        #endregion Timed

        #region Chain
        /// <summary>
        /// Chain challenge 0: swarms of fifteen at 1.35 and mines in fours at 5. Its movement
        /// ranges sit below the timed set's, with spawn_acc_max at 2.
        /// </summary>
        public void Level46() {
            game.d_kill_goal = 1;
            spawn_acc_max = 2f;
            game.d_player_move = 1f;
            game.d_enemy_move = 1.2f;
            game.d_enemy_turn = 1.1f;
            game.d_proj_move = 1f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 1.35f;
            // Fifteen swarm members scatter 15 to 30 units from their corner point.
            group_size_swarm = 15;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = 5f;
            group_size_mine = 4;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 200;
            game.d_max_enemies = 210;
            game.d_player_move_max = 1.2f;
            game.d_enemy_move_max = 1.45f;
            game.d_enemy_turn_max = 1.1f;
            game.d_proj_move_max = 1.2f;

            // SpawnLevel's chain-mode loops read chain_bomb_count and chain_mult_count, so this
            // table starts with two bombs and one multiplier. chain_bomb_size is only stored here.
            game.chain_bomb_size = 1;
            game.chain_bomb_count = 2;
            game.chain_mult_count = 1;
        }

        /// <summary>
        /// Chain challenge 1: swarms of five at 5.5 and bullets at 1.25. Enemy movement starts at
        /// 1, below the player's 1.15. Two bombs and two multipliers are placed.
        /// </summary>
        public void Level47() {
            game.d_kill_goal = 1;
            spawn_acc_max = 2f;
            game.d_player_move = 1.15f;
            game.d_enemy_move = 1f;
            game.d_enemy_turn = 1.1f;
            game.d_proj_move = 1f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = 5.5f;
            group_size_swarm = 5;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 8;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = 1.25f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 200;
            game.d_max_enemies = 210;
            game.d_player_move_max = 1.35f;
            game.d_enemy_move_max = 1.25f;
            game.d_enemy_turn_max = 1.1f;
            game.d_proj_move_max = 1.2f;

            game.chain_bomb_size = 1;
            game.chain_bomb_count = 2;
            game.chain_mult_count = 2;
        }

        /// <summary>
        /// Chain challenge 2: meteors at 2, minis in threes at 0.5 and shields at 0.5.
        /// d_player_move is 0.9 here, the only starting factor below 1 in any table. Four bombs and
        /// two multipliers are placed, and chain_bomb_size is 0.
        /// </summary>
        public void Level48() {
            game.d_kill_goal = 1;
            spawn_acc_max = 2f;
            game.d_player_move = 0.9f;
            game.d_enemy_move = 1f;
            game.d_enemy_turn = 1f;
            game.d_proj_move = 1f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = 2f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 3;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 5;

            game.d_enemy_spawn[(int)EnemyType.MINI] = 0.5f;
            group_size_mini = 3;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = 0.5f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 100;
            game.d_max_enemies = 210;
            game.d_player_move_max = 1.1f;
            game.d_enemy_move_max = 1.3f;
            game.d_enemy_turn_max = 1f;
            game.d_proj_move_max = 1.2f;

            game.chain_bomb_size = 0;
            game.chain_bomb_count = 4;
            game.chain_mult_count = 2;
        }

        /// <summary>
        /// Chain challenge 3: meteors at 0.8 and whirlies at 0.5. In chain mode, SpawnWhirly places
        /// group_size_creeper whirlies per event, so the creeper size of 10 set below gives ten
        /// whirlies along the top or bottom band each time. Three bombs and one multiplier are
        /// placed.
        /// </summary>
        public void Level49() {
            game.d_kill_goal = 1;
            spawn_acc_max = 2.5f;
            game.d_player_move = 1f;
            game.d_enemy_move = 1.2f;
            game.d_enemy_turn = 1.1f;
            game.d_proj_move = 1f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 10;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = 0.8f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 5;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = -1f;
            group_size_creeper = 10;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 1;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 3;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = -1f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = 0.5f;

            game.d_bomb_goal = 150;
            game.d_max_enemies = 210;
            game.d_player_move_max = 1.2f;
            game.d_enemy_move_max = 1.45f;
            game.d_enemy_turn_max = 1.1f;
            game.d_proj_move_max = 1.2f;

            game.chain_bomb_size = 1;
            game.chain_bomb_count = 3;
            game.chain_mult_count = 1;
        }

        /// <summary>
        /// Chain challenge 4: creepers in fives at 1.5 and spinners at 1.2, with spawn_acc_max at
        /// 2.5. Two bombs and one multiplier are placed, and chain_bomb_size is 2.
        /// </summary>
        public void Level50() {
            game.d_kill_goal = 1;
            spawn_acc_max = 2.5f;
            game.d_player_move = 1.25f;
            game.d_enemy_move = 1.5f;
            game.d_enemy_turn = 1.1f;
            game.d_proj_move = 1.2f;
            game.d_enemy_spawn[(int)EnemyType.SWARM] = -1f;
            group_size_swarm = 15;

            game.d_enemy_spawn[(int)EnemyType.METEOR] = -1f;


            game.d_enemy_spawn[(int)EnemyType.MINE] = -1f;
            group_size_mine = 5;

            game.d_enemy_spawn[(int)EnemyType.CREEPER] = 1.5f;
            group_size_creeper = 5;

            game.d_enemy_spawn[(int)EnemyType.REFLECTOR] = -1f;
            group_size_reflector = 2;

            game.d_enemy_spawn[(int)EnemyType.MINI] = -1f;
            group_size_mini = 5;

            game.d_enemy_spawn[(int)EnemyType.SHIELD] = -1f;

            game.d_enemy_spawn[(int)EnemyType.SPINNER] = 1.2f;

            game.d_enemy_spawn[(int)EnemyType.BULLET] = -1f;

            game.d_enemy_spawn[(int)EnemyType.WHIRLY] = -1f;

            game.d_bomb_goal = 200;
            game.d_max_enemies = 210;
            game.d_player_move_max = 1.5f;
            game.d_enemy_move_max = 1.8f;
            game.d_enemy_turn_max = 1.1f;
            game.d_proj_move_max = 1.45f;

            game.chain_bomb_size = 2;
            game.chain_bomb_count = 2;
            game.chain_mult_count = 1;
        }
        #endregion Chain

        #endregion Challenge Levels

        /// <summary>
        /// Per-call spawn driver. It rebuilds spawn_acc from the mode weight, spawn_mod and the
        /// practice trim. Draining and spawning then happen only while game.sub_state is 5.
        /// </summary>
        public void Update() {
            //check the wave to see if the enemy spawner should be running!!
            if (chain_stop) {
                // Returning here leaves spawn_acc and every countdown untouched, so spawning
                // resumes from the same countdowns once chain_stop is cleared.
                return;
            }
            // This branch is wave mode and covers any negative challenge value. SpawnLevel takes
            // its wave path only for challenge -1.
            if (game.challenge < 0) {
                // The float casts keep kills divided by goal from truncating to 0. On wave 1 with
                // 75 of 150 kills, the weight is 0.5 between endpoints 1 and 1.6. On wave 61, the
                // 0.2 bonus moves the endpoints to 1.2 and 1.8.
                spawn_acc = game.WeightedAverage(1f + spawn_acc_bonus, spawn_acc_max + spawn_acc_bonus, (float)game.enemies_killed / (float)game.d_kill_goal);
            } else {
                // Challenge mode ignores spawn_acc_bonus and kills. game.c_speed is the weight
                // between 1 and the table's spawn_acc_max, for example 1 and 3.2 in Level43.
                spawn_acc = game.WeightedAverage(1f, spawn_acc_max, game.c_speed);
            }
            // Population factor with endpoints 1.2 and 0.65. The weight is the live enemy count
            // over 250f, so no enemies give weight 0 and 125 enemies give 0.5.
            spawn_mod = game.WeightedAverage(1.2f, 0.65f, game.enemy_manager.num_enemies / 250f);
            // Practice trims the accelerator by 10% and skips the low-population boost below.
            if (game.practice) {
                spawn_acc *= 0.9f;
            } else {
                // Boost threshold: 20 plus 80 in challenges, otherwise 20 plus twice the wave
                // number. Wave 10 gives 40, wave 61 gives 142, and any challenge gives 100.
                int max = 20 + ((game.challenge >= 0) ? 80 : (game.wave_num * 2));
                if (game.enemy_manager.num_enemies < max) {
                    // Below the threshold, spawn_mod is multiplied by a value weighted between 1.5
                    // and 1 by count over max; 10 enemies against a threshold of 40 give weight
                    // 0.25. At or above the threshold, this extra factor is skipped.
                    spawn_mod *= game.WeightedAverage(1.5f, 1f, (float)game.enemy_manager.num_enemies / (float)max);
                }
            }
            // spawn_mod is applied after the practice trim, so both scale the same drain.
            spawn_acc *= spawn_mod;
            //timing and positioning
            if (game.sub_state == 5) {
                // Index i doubles as the EnemyType value, which ties enemy_timer[i],
                // d_enemy_spawn[i] and the spawn call together.
                for (int i = 0; i < 10; i++) {
                    // Every countdown drains, disabled types included. A disabled type's countdown
                    // keeps falling until SpawnLevel or SetLevelSize rolls it again.
                    enemy_timer[i] -= RGame.FRAMETIME * spawn_acc;
                    // A type fires only when its level interval is above 0 and its countdown has
                    // reached 0, so -1 entries never pass. Each type fires at most once per call,
                    // however far below 0 its countdown went.
                    if ((game.d_enemy_spawn[i] > 0) && (enemy_timer[i] <= 0f)) {
                        // The countdown is re-rolled from scratch before the spawn, so any
                        // overshoot below zero is dropped rather than carried into the next
                        // interval.
                        SetNewEnemyTime(i);
                        SpawnEnemyType((EnemyType)i);
                    }
                }
            }
        }

        /// <summary>
        /// Adds inc to spawn_acc but never lets it exceed 3. Update rebuilds spawn_acc on its next
        /// call unless chain_stop is set, so the raised value lasts only until then.
        /// </summary>
        public void IncreaseSpawnAccelerator(float inc) {
            spawn_acc = Mathf.Min(3f, spawn_acc + inc);
        }


        /// <summary>
        /// Maps an EnemyType to its placement method. A value outside the ten listed cases matches
        /// nothing and spawns nothing.
        /// </summary>
        public void SpawnEnemyType(EnemyType type) {
            switch (type) {
                case EnemyType.METEOR:
                    SpawnMeteor();
                    break;
                case EnemyType.SWARM:
                    SpawnSwarm();
                    break;
                case EnemyType.MINE:
                    SpawnMine();
                    break;
                case EnemyType.MINI:
                    SpawnMini();
                    break;
                case EnemyType.REFLECTOR:
                    SpawnReflector();
                    break;
                case EnemyType.CREEPER:
                    SpawnCreeper();
                    break;
                case EnemyType.SHIELD:
                    SpawnShield();
                    break;
                case EnemyType.SPINNER:
                    SpawnSpinner();
                    break;
                case EnemyType.BULLET:
                    SpawnBullet();
                    break;
                case EnemyType.WHIRLY:
                    SpawnWhirly();
                    break;
            }
        }

        /// <summary>
        /// Places group_size_swarm swarm enemies clustered around one point from
        /// game.RandomCorner(100f).
        /// </summary>
        public void SpawnSwarm() {
            Vector2 pos = game.RandomCorner(100f);
            Vector2 pos2 = Vector2.zero;
            for (int i = 0; i < group_size_swarm; i++) {
                // Each member gets a fresh random direction and a distance from n to 2n, where n
                // is the group size. A group of 8 lands 8 to 16 units from the corner point and a
                // group of 15 from 15 to 30, so bigger groups spread wider.
                pos2 = game.RandomUnitVector() * Random.Range(group_size_swarm * 1f, group_size_swarm * 2f);
                // Every timed spawn passes angle 0. Only AddEnemy and PlayerStart pass a facing.
                game.enemy_manager.CreateEnemy(pos + pos2, 0f, EnemyType.SWARM);
            }
        }

        /// <summary>
        /// Clusters group_size_mine mines around one point from RandomArenaPositionCenterBiased.
        /// Its first argument is corner_offset + 50, which is 120 at the default inset.
        /// </summary>
        public void SpawnMine() {
            Vector2 pos = game.RandomArenaPositionCenterBiased(corner_offset + 50f, 150f, 0.2f);
            Vector2 pos2 = Vector2.zero;
            for (int i = 0; i < group_size_mine; i++) {
                // Same scatter rule as swarms: a group of 8 lands 8 to 16 units from the centre
                // point, and a group of 3 lands 3 to 6 units away.
                pos2 = game.RandomUnitVector() * Random.Range(group_size_mine * 1f, group_size_mine * 2f);
                game.enemy_manager.CreateEnemy(pos + pos2, 0f, EnemyType.MINE);
            }
        }

        /// <summary>
        /// Unlike swarms and mines, minis are not clustered. Each of the group_size_mini enemies
        /// draws its own position from RandomArenaPosition(corner_offset, 150f).
        /// </summary>
        public void SpawnMini() {
            Vector2 pos = Vector2.zero;
            for (int i = 0; i < group_size_mini; i++) {
                pos = game.RandomArenaPosition(corner_offset, 150f);
                game.enemy_manager.CreateEnemy(pos, 0f, EnemyType.MINI);
            }
        }

        /// <summary>
        /// Placement depends on game.chain_mode. Chain mode lines whirlies along the top or bottom
        /// band; otherwise one whirly goes to a random position.
        /// </summary>
        public void SpawnWhirly() {
            Vector2 pos;
            if (game.chain_mode) {
                // The count comes from group_size_creeper because no whirly group size exists, so
                // a chain table's creeper size decides how many whirlies each event makes.
                for (int i = 0; i < group_size_creeper; i++) {
                    pos.x = Random.Range(game.arena_left + corner_offset, game.arena_right - corner_offset);
                    if (game.RandomBool()) {
                        // Each whirly picks top or bottom on its own. With corner_offset 70, top
                        // puts y between arena_top + 50 and arena_top + 70, and bottom between
                        // arena_bottom - 70 and arena_bottom - 50. x spans arena_left + 70 to
                        // arena_right - 70.
                        pos.y = game.arena_top + corner_offset - Random.Range(0f, 20f);
                    } else {
                        pos.y = game.arena_bottom - corner_offset + Random.Range(0f, 20f);
                    }
                    game.enemy_manager.CreateEnemy(pos, 0f, EnemyType.WHIRLY);
                }
            } else {
                // Outside chain mode, a whirly event is one enemy regardless of any group size.
                pos = game.RandomArenaPosition(corner_offset, 100f);
                game.enemy_manager.CreateEnemy(pos, 0f, EnemyType.WHIRLY);
            }

        }

        /// <summary>
        /// One meteor per event at a random position, since meteors have no group size.
        /// </summary>
        public void SpawnMeteor() {
            Vector2 pos = game.RandomArenaPosition(corner_offset, 150f);
            game.enemy_manager.CreateEnemy(pos, 0f, EnemyType.METEOR);
        }

        /// <summary>
        /// One shield per event, placed with the same RandomArenaPosition arguments as meteors and
        /// minis.
        /// </summary>
        public void SpawnShield() {
            Vector2 pos = game.RandomArenaPosition(corner_offset, 150f);
            game.enemy_manager.CreateEnemy(pos, 0f, EnemyType.SHIELD);
        }

        /// <summary>
        /// One spinner at a centre-biased position, with arguments corner_offset + 80, 250 and 0.2.
        /// </summary>
        public void SpawnSpinner() {
            Vector2 pos = game.RandomArenaPositionCenterBiased(corner_offset + 80f, 250f, 0.2f);
            game.enemy_manager.CreateEnemy(pos, 0f, EnemyType.SPINNER);
        }

        /// <summary>
        /// One bullet at a centre-biased position, using a smaller inset (corner_offset + 30) and a
        /// smaller bias argument (0.15) than mines and spinners.
        /// </summary>
        public void SpawnBullet() {
            Vector2 pos = game.RandomArenaPositionCenterBiased(corner_offset + 30f, 150f, 0.15f);
            game.enemy_manager.CreateEnemy(pos, 0f, EnemyType.BULLET);
        }


        /// <summary>
        /// Lines up group_size_creeper creepers along the arena edges. One RandomBool per event
        /// chooses top-and-bottom rows or left-and-right columns, and then each creeper picks one
        /// of the two sides with its own RandomBool.
        /// </summary>
        public void SpawnCreeper() {
            Vector2 pos = Vector2.zero;
            if (game.RandomBool()) {
                for (int i = 0; i < group_size_creeper; i++) {
                    // Rows: x spans arena_left + corner_offset to arena_right - corner_offset, and
                    // y is the top or bottom inset line moved up to 20 units toward that edge.
                    // This is the same band SpawnWhirly uses in chain mode.
                    pos.x = Random.Range(game.arena_left + corner_offset, game.arena_right - corner_offset);
                    if (game.RandomBool()) {
                        pos.y = game.arena_top + corner_offset - Random.Range(0f, 20f);
                    } else {
                        pos.y = game.arena_bottom - corner_offset + Random.Range(0f, 20f);
                    }
                    game.enemy_manager.CreateEnemy(pos, 0f, EnemyType.CREEPER);
                }
            } else {
                for (int i = 0; i < group_size_creeper; i++) {
                    // Columns: y spans arena_top + corner_offset to arena_bottom - corner_offset.
                    // With an inset of 70, x lies from arena_left + 50 to arena_left + 70, or from
                    // arena_right - 70 to arena_right - 50.
                    pos.y = Random.Range(game.arena_top + corner_offset, game.arena_bottom - corner_offset);
                    if (game.RandomBool()) {
                        pos.x = game.arena_left + corner_offset - Random.Range(0f, 20f);
                    } else {
                        pos.x = game.arena_right - corner_offset + Random.Range(0f, 20f);
                    }
                    game.enemy_manager.CreateEnemy(pos, 0f, EnemyType.CREEPER);
                }
            }
        }

        /// <summary>
        /// Reflectors use only the left and right columns of SpawnCreeper's vertical case, and each
        /// of the group_size_reflector enemies chooses its side independently.
        /// </summary>
        public void SpawnReflector() {
            Vector2 pos = Vector2.zero;
            for (int i = 0; i < group_size_reflector; i++) {
                pos.y = Random.Range(game.arena_top + corner_offset, game.arena_bottom - corner_offset);
                if (game.RandomBool()) {
                    pos.x = game.arena_left + corner_offset - Random.Range(0f, 20f);
                } else {
                    pos.x = game.arena_right - corner_offset + Random.Range(0f, 20f);
                }
                game.enemy_manager.CreateEnemy(pos, 0f, EnemyType.REFLECTOR);
            }
        }

        /// <summary>
        /// Draws a fresh countdown from the type's level interval d up to 1.25 d: an interval of
        /// 0.8 gives 0.8 to 1.0, and one of 4 gives 4 to 5. For a -1 entry, Update's above-zero
        /// test on the interval, not on this countdown, keeps the type silent.
        /// </summary>
        public void SetNewEnemyTime(int i) {
            enemy_timer[i] = Random.Range(game.d_enemy_spawn[i], game.d_enemy_spawn[i] * 1.25f);
        }

        #region misc

        /// <summary>
        /// Applies the table for the current wave or challenge, then resets the spawn state. Update
        /// reads the intervals, group sizes and factors written here and the countdowns seeded
        /// here.
        /// </summary>
        public void SpawnLevel() {
            // Clears chain_stop so that Update's spawning restarts for the new level.
            chain_stop = false;
            int part, part_num, bomb_num, mult_num;
            // Only challenge -1 takes the wave path. Any other value takes the challenge path,
            // whose switches handle 0 to 4.
            if (game.challenge == -1) {
                part_num = 0;
                part = 0;
                // Past wave 40, waves cycle through tables 21 to 40, and part_num counts the
                // completed cycles. Wave 41 gives (40 % 20) + 21 = 21 and (41 - 21) / 20 = 1. Wave
                // 60 gives 40 with part_num 1, and wave 61 gives 21 with part_num 2.
                if (game.wave_num > 40) {
                    part = (((game.wave_num - 1) % 20) + 21);
                    part_num = ((game.wave_num - part) / 20);
                } else {
                    part = game.wave_num;
                }
                // A table number outside 1 to 40, such as 0 for wave 0, matches no case. No table
                // then runs, and the previous level's values stay on game.
                switch (part) {
                    case 1:
                        Level1();
                        break;
                    case 2:
                        Level2();
                        break;
                    case 3:
                        Level3();
                        break;
                    case 4:
                        Level4();
                        break;
                    case 5:
                        Level5();
                        break;
                    case 6:
                        Level6();
                        break;
                    case 7:
                        Level7();
                        break;
                    case 8:
                        Level8();
                        break;
                    case 9:
                        Level9();
                        break;
                    case 10:
                        Level10();
                        break;
                    case 11:
                        Level11();
                        break;
                    case 12:
                        Level12();
                        break;
                    case 13:
                        Level13();
                        break;
                    case 14:
                        Level14();
                        break;
                    case 15:
                        Level15();
                        break;
                    case 16:
                        Level16();
                        break;
                    case 17:
                        Level17();
                        break;
                    case 18:
                        Level18();
                        break;
                    case 19:
                        Level19();
                        break;
                    case 20:
                        Level20();
                        break;
                    case 21:
                        Level21();
                        break;
                    case 22:
                        Level22();
                        break;
                    case 23:
                        Level23();
                        break;
                    case 24:
                        Level24();
                        break;
                    case 25:
                        Level25();
                        break;
                    case 26:
                        Level26();
                        break;
                    case 27:
                        Level27();
                        break;
                    case 28:
                        Level28();
                        break;
                    case 29:
                        Level29();
                        break;
                    case 30:
                        Level30();
                        break;
                    case 31:
                        Level31();
                        break;
                    case 32:
                        Level32();
                        break;
                    case 33:
                        Level33();
                        break;
                    case 34:
                        Level34();
                        break;
                    case 35:
                        Level35();
                        break;
                    case 36:
                        Level36();
                        break;
                    case 37:
                        Level37();
                        break;
                    case 38:
                        Level38();
                        break;
                    case 39:
                        Level39();
                        break;
                    case 40:
                        Level40();
                        break;
                }
                // Repeat-pass scaling runs after the table, so it builds on that table's own
                // numbers.
                if (part_num > 0) {
                    // The kill goal grows by 10% per pass, truncated. Level21 on wave 61 (part_num
                    // 2) goes from 700 to 840, and its bomb goal from 140 to 190.
                    game.d_kill_goal += (int)(game.d_kill_goal * 0.1f * part_num);
                    game.d_bomb_goal += 25 * part_num;
                    // The bonus is taken before the clamp below, so it keeps growing by 0.1 with
                    // every pass, while the movement increases stop at five passes.
                    spawn_acc_bonus = 0.1f * part_num;
                    part_num = Mathf.Min(part_num, 5);
                    // With part_num 2, Level21's enemy movement goes from 1.6 to 1.9 and its
                    // player movement from 1.4 to 1.56, before the 0.95 trim further down.
                    game.d_enemy_move += 0.15f * part_num;
                    game.d_player_move += 0.08f * part_num;
                    game.d_enemy_turn += 0.08f * part_num;
                    game.d_proj_move += 0.08f * part_num;
                } else {
                    // First-pass waves carry no bonus, and resetting here drops any bonus left by
                    // an earlier high wave.
                    spawn_acc_bonus = 0f;
                }
                // Half of the final wave-mode kill goal: 420 for 840, or 75 for Level1's 150. It
                // is set before the practice cut, so practice lowers the goal but not this
                // threshold.
                game.multiplier_spawn = (int)(game.d_kill_goal * 0.5f);
                game.multiplier_spawned = false;
            } else {
                //pick timed or chain level
                if (game.chain_mode) {
                    // Chain challenges 0 to 4 map to Level46 to Level50. A challenge number
                    // outside 0 to 4 runs no table.
                    switch (game.challenge) {
                        case 0:
                            Level46();
                            break;
                        case 1:
                            Level47();
                            break;
                        case 2:
                            Level48();
                            break;
                        case 3:
                            Level49();
                            break;
                        case 4:
                            Level50();
                            break;
                    }
                } else {
                    // Timed challenges 0 to 4 map to Level41 to Level45.
                    switch (game.challenge) {
                        case 0:
                            Level41();
                            break;
                        case 1:
                            Level42();
                            break;
                        case 2:
                            Level43();
                            break;
                        case 3:
                            Level44();
                            break;
                        case 4:
                            Level45();
                            break;
                    }
                }
                //turn all weapons on
                game.w_homing_enabled = true;
                game.w_spread_enabled = true;
                game.w_vulcan_enabled = true;
                //speed control
                game.c_timer = RGame.CHALLENGE_TIME + 0.9f;
                // c_speed starts at 0, so Update's challenge weight begins at 0 for each
                // challenge.
                game.c_speed = 0f;
                // The table's starting factors become the _min values. Together with the table's
                // _max values, they are the two endpoints ScaleChallenge passes to
                // WeightedAverage.
                game.d_enemy_move_min = game.d_enemy_move;
                game.d_enemy_turn_min = game.d_enemy_turn;
                game.d_player_move_min = game.d_player_move;
                game.d_proj_move_min = game.d_proj_move;
            }
            // Every level starts with spawn_acc at 1, until Update's next unstopped call rebuilds
            // it.
            spawn_acc = 1f;
            // Display copies are taken before the player boost and the trims below, so they show
            // table and repeat-pass values. Level6 displays 1.1 while play uses 1.14.
            game.d_player_move_display = game.d_player_move;
            game.d_enemy_move_display = game.d_enemy_move;
            // Wave-mode player boost by band. The thresholds sit 0.01 above the table values, so
            // 1f, 1.1f and 1.2f fall into their bands and become 1.15, 1.2 and 1.25. Values of
            // 1.21 and above, as in every table from Level16 on, are left alone.
            if (game.challenge < 0) {
                if (game.d_player_move < 1.01f) {
                    game.d_player_move = 1.15f;
                } else if (game.d_player_move < 1.11f) {
                    game.d_player_move = 1.2f;
                } else if (game.d_player_move < 1.21f) {
                    game.d_player_move = 1.25f;
                }
            }
            // Practice scales the current values and both challenge endpoints together, so the
            // ScaleChallenge endpoints shrink in the same proportion as the values in play.
            if (game.practice) {
                // The kill goal loses 10%, truncated: 150 becomes 135 and 50 becomes 45. A
                // challenge goal of 1 stays 1, because (int)(0.1) is 0.
                game.d_kill_goal -= (int)(game.d_kill_goal * 0.1f);
                game.d_enemy_move *= 0.85f;
                game.d_enemy_move_min *= 0.85f;
                game.d_enemy_move_max *= 0.85f;
                game.d_enemy_turn *= 0.8f;
                game.d_enemy_turn_min *= 0.8f;
                game.d_enemy_turn_max *= 0.8f;
                game.d_player_move *= 0.9f;
                game.d_player_move_min *= 0.9f;
                game.d_player_move_max *= 0.9f;
                game.d_proj_move *= 0.9f;
                game.d_proj_move_min *= 0.9f;
                game.d_proj_move_max *= 0.9f;
            } else {
                // Outside practice, every factor and endpoint gets a 5% trim, so Level21's 1.6
                // enemy movement plays at 1.52.
                game.d_enemy_move *= 0.95f;
                game.d_enemy_move_min *= 0.95f;
                game.d_enemy_move_max *= 0.95f;
                game.d_enemy_turn *= 0.95f;
                game.d_enemy_turn_min *= 0.95f;
                game.d_enemy_turn_max *= 0.95f;
                game.d_player_move *= 0.95f;
                game.d_player_move_min *= 0.95f;
                game.d_player_move_max *= 0.95f;
                game.d_proj_move *= 0.95f;
                game.d_proj_move_min *= 0.95f;
                game.d_proj_move_max *= 0.95f;
            }
            // Seeds the first countdowns at 10% to 50% of a normal draw, so a level's first events
            // come early. An interval of 2 first draws 2 to 2.5, which then becomes 0.2 to 1.25.
            for (int n = 0; n < 10; n++) {
                SetNewEnemyTime(n);
                enemy_timer[n] *= Random.Range(0.1f, 0.5f);
            }
            //create chain mode extras
            if (game.chain_mode) {
                // Chain mode starts with chain_bomb_count bomb items and chain_mult_count
                // multiplier items, each at RandomArenaPosition(100f, 300f). Level48, for example,
                // places four bombs and two multipliers.
                for(bomb_num = 0; bomb_num < game.chain_bomb_count; bomb_num++) {
                    game.item_manager.CreateItem(game.RandomArenaPosition(100f, 300f), ItemType.BOMB);
                }
                for (mult_num = 0; mult_num < game.chain_mult_count; mult_num++) {
                    game.item_manager.CreateItem(game.RandomArenaPosition(100f, 300f), ItemType.MULTIPLIER);
                }
            }
        }

        /// <summary>
        /// Re-seeds the spawn countdowns. In a challenge, it first calls ScaleChallenge(0), which
        /// sets the four factors at weight 0 between their _min and _max endpoints.
        /// </summary>
        public void SetLevelSize(float x, float y, float corner, float zoom) {
            if (game.challenge > -1) {
                ScaleChallenge(0f);
            }
            // Full countdowns are rolled first, and ReduceTimes must come after because it
            // shortens whatever values the countdowns already hold.
            for (int n = 0; n < 10; n++) {
                SetNewEnemyTime(n);
            }
            ReduceTimes();
        }

        /// <summary>
        /// Shortens every positive countdown to a random 10% to 90% of its current value, so 1.0
        /// becomes 0.1 to 0.9. Countdowns at or below zero are left as they are.
        /// </summary>
        public void ReduceTimes() {
            for (int n = 0; n < 10; n++) {
                if (enemy_timer[n] > 0f) {
                    enemy_timer[n] = Random.Range(0.1f * enemy_timer[n], 0.9f * enemy_timer[n]);
                }
            }
        }

        /// <summary>
        /// Recomputes d_player_move, d_proj_move, d_enemy_move and d_enemy_turn from their _min and
        /// _max endpoints, with mod as the weight, and overwrites the current values. The _min
        /// values come from SpawnLevel's challenge path and the _max values from Level41 to
        /// Level50.
        /// </summary>
        public void ScaleChallenge(float mod) {
            game.d_player_move = game.WeightedAverage(game.d_player_move_min, game.d_player_move_max, mod);
            game.d_proj_move = game.WeightedAverage(game.d_proj_move_min, game.d_proj_move_max, mod);
            game.d_enemy_move = game.WeightedAverage(game.d_enemy_move_min, game.d_enemy_move_max, mod);
            game.d_enemy_turn = game.WeightedAverage(game.d_enemy_turn_min, game.d_enemy_turn_max, mod);
        }

        public void PlayerStart(float x, float y, int r, bool reset) {
            // r counts eighth-turns: DEGREES_45 is pi/4 radians, so r = 2 faces 90 degrees. The
            // position is an offset from the arena centre.
            game.player_manager.CreatePlayers(RGame.ARENA_CENTER + Vector2.right * x + Vector2.up * y, RGame.DEGREES_45 * r, reset);
        }

        /// <summary>
        /// Creates one item through item_manager at RGame.ARENA_CENTER, offset x to the right and y
        /// up, the same convention PlayerStart uses.
        /// </summary>
        public void AddItem(float x, float y, ItemType it, bool extra) {
            game.item_manager.CreateItem(RGame.ARENA_CENTER + Vector2.right * x + Vector2.up * y, it);
        }

        /// <summary>
        /// Creates one enemy at a centre-relative offset, facing RGame.DEGREES_45 times r, using
        /// PlayerStart's x, y and r convention. It bypasses the countdowns and group sizes that
        /// timed spawns use.
        /// </summary>
        public void AddEnemy(float x, float y, int r, EnemyType et) {
            game.enemy_manager.CreateEnemy(RGame.ARENA_CENTER + Vector2.right * x + Vector2.up * y, RGame.DEGREES_45 * r, et);
        }

        #endregion
    }
}
