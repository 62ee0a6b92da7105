/*
 * Builds and animates one on-screen interface element: a menu, an in-game HUD panel, a banner, a
 * credit line or an achievement notice. Each element fades itself in and out and draws its layout
 * with the owning RGame's quad, sprite and string primitives. A caller activates an element with
 * one of the Create overloads, which reset all animation slots through Initialize, and then calls
 * Update and Draw each frame. Update moves alpha and the type-specific anim_state fields, and Draw
 * switches on the element type to one layout method that reads them. The layouts share helper
 * families. The SelectAndDraw wrappers hit-test the mouse into game.mouse_menu_selection and take
 * their highlight from game.menu_selection or menu_selection2, and the DrawBox and DrawString
 * helpers fold the element's alpha into every color. FadeAndDie reverses the fade, and once alpha
 * reaches zero Update marks the element dead and decrements its owner's element count.
 */
using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// Chooses which of the game's three alignment calls the four DrawString helpers use:
    /// DrawStringAlignLeft, DrawStringAlignRight or DrawStringAlignCenter. The position passed to
    /// them is the anchor for that alignment.
    /// </summary>
    public enum StringOffset
    {
        LEFT,
        RIGHT,
        CENTER
    }
    /// <summary>
    /// One instance is reused across lifetimes. The constructor leaves it inactive, Create turns it
    /// on as a given UIElementType, and Update turns it off again after a fade-out, so the next
    /// Create overwrites whatever the fields it resets still held.
    /// </summary>
    public class UIElement
    {
        /// <summary>
        /// Half-width of the fill in DrawBar. The box helpers pass sizes as half-extents (the
        /// two-point overloads hand DrawQuad half of v2 - v1), so 120 gives a 240-wide fill inside
        /// the 244-wide track drawn with 122.
        /// </summary>
        public const float BAR_WIDTH = 120f;
        public const float BAR_THICK = 4f;
        /// <summary>
        /// Used only as the height argument of the translucent glow quad laid over the header bar
        /// in DrawMenuHeaderAndBackdrop and DrawHeaderAndBlackBackdrop.
        /// </summary>
        public const float UPGRADE_OFFSET = 42f;
        /// <summary>
        /// Base text size that DrawStringLarge multiplies by its scale argument. It is also reused
        /// as a plain distance, for example the sideways shift many layouts apply when
        /// UnityManager.iphone5 is set, and as the height of several bars.
        /// </summary>
        public const float LARGE_STRING = 20f;
        /// <summary>
        /// Base text size for DrawStringSmall and DrawStringSmallShadow. At the common scale of 1.3
        /// the size comes out at 15.6, and at a scale of STRING_OFFSET (0.8) at 9.6.
        /// </summary>
        public const float SMALL_STRING = 12f;
        /// <summary>
        /// Equals 1/255 and turns the 0-255 alpha_mod arguments into a 0-1 color alpha. With the
        /// element's alpha at 0.5 and alpha_mod 192, the final alpha is 0.5 * 192 / 255, about
        /// 0.376.
        /// </summary>
        public const float CONVERT = 0.003921569f;
        /// <summary>
        /// Serves two roles. It is the per-scale nudge the string helpers add to pos.y, and it is a
        /// general 0.8 factor passed as text scale or used to damp slide offsets and color blends
        /// throughout the layouts.
        /// </summary>
        public const float STRING_OFFSET = 0.8f;

        /// <summary>
        /// Owning game. It supplies colors, input, scores and every drawing primitive, and holds
        /// the ui_manager array whose element counter Update decrements when this element dies.
        /// </summary>
        private RGame game;

        public int element_num;
        public UIElementType type;
        public int sort;

        public bool alive;
        public bool menu;
        public Vector2 position;
        public float rotation;
        public float alpha;
        /// <summary>
        /// Index into game.ui_manager of the manager that counts this element. Update decrements
        /// that manager's num_elements once, on the call that finishes a fade-out to death.
        /// </summary>
        public int owner;
        /// <summary>
        /// fade_in makes Update raise alpha toward 1. When it is false, alpha falls toward 0, and
        /// fade_die additionally lets the element die at alpha 0. In this class only FadeAndDie
        /// sets fade_die.
        /// </summary>
        public bool fade_in;
        public bool fade_die;
        public bool done_fading;
        /// <summary>
        /// Alpha change per unit of RGame.FRAMETIME. Initialize sets 1.5, so a full fade in either
        /// direction takes 1 / (1.5 * FRAMETIME) calls to Update.
        /// </summary>
        public float fade_speed;

        /// <summary>
        /// Per-type animation slots. In most types anim_state is a phase wrapped into [0, 2π), and
        /// anim_state2 is the 0-1 pulse taken from its sine. anim_state3 is the slide amount (1 -
        /// alpha)² that the draw methods recompute, anim_state4 is a flash level decaying toward 0,
        /// and anim_state5 is either a sweep kept in [-1, 1) or a 0-1 progress value.
        /// </summary>
        public float anim_state;
        public float anim_state2;
        public float anim_state3;
        public float anim_state4;
        public float anim_state5;

        /// <summary>
        /// Text for the plain-text, credit and achievement types. The Create overloads fill these
        /// in order, and the text layouts show display_string2 only when it differs from the empty
        /// string.
        /// </summary>
        public string display_string;
        public string display_string2;
        public string display_string3;
        public bool unlocked;
        /// <summary>
        /// Countdown in RGame.FRAMETIME units. Initialize sets -1, which means no countdown. In the
        /// types that use it, reaching 0 calls FadeAndDie.
        /// </summary>
        public float death_timer;
        /// <summary>
        /// One-shot trigger. The interlude types set it when their progress value completes, and
        /// the achievement notice clears it after playing its sound cue.
        /// </summary>
        public bool flash;
        public bool paused;

        public long total;
        public int tex_index;
        public int player_index;

        /// <summary>
        /// Half-height of the hint buttons drawn by DrawButtonHintLeft and DrawButtonHintRight.
        /// Their border lines sit at ±15 and the fill uses 14.
        /// </summary>
        private float hint_size = 15f;

        /// <summary>
        /// Leaves the element inactive until Create is called. No animation fields are set here,
        /// because Initialize sets them on every Create.
        /// </summary>
        public UIElement(RGame g)
        {
            game = g;
            alive = false;
        }
        /// <summary>
        /// Each string overload calls the five-argument Create first and only then assigns the
        /// strings. That Create clears all three display strings, so assigning them earlier would
        /// lose the text.
        /// </summary>
        public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1)
        {
            Create(pos, e_num, s, ut, o);
            display_string = s1;
        }
        public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1, string s2)
        {
            Create(pos, e_num, s, ut, o);
            display_string = s1;
            display_string2 = s2;
        }
        public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1, string s2, string s3)
        {
            Create(pos, e_num, s, ut, o);
            display_string = s1;
            display_string2 = s2;
            display_string3 = s3;
        }
        /// <summary>
        /// Stores placement, type and owner, blanks the three display strings and then runs
        /// Initialize. type must be assigned before this point, because Initialize switches on it.
        /// </summary>
        public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o)
        {
            position = pos;
            type = ut;
            element_num = e_num;
            sort = s;
            display_string = string.Empty;
            display_string2 = string.Empty;
            display_string3 = string.Empty;
            owner = o;

            Initialize();
        }
        /// <summary>
        /// Resets lifetime state so a reused element starts invisible (alpha 0) and fading in at
        /// 1.5 per FRAMETIME unit, with no countdown (death_timer -1) and every animation slot at
        /// 0. With anim_state5 at 0, the moving lines in DrawMenuBackdrop start centered.
        /// </summary>
        public void Initialize()
        {
            alive = true;
            menu = false;
            unlocked = true;
            alpha = 0;
            fade_in = true;
            fade_die = false;
            done_fading = false;
            flash = false;
            paused = true;

            fade_speed = 1.5f;
            anim_state = 0;
            anim_state2 = 0;
            anim_state3 = 0;
            anim_state4 = 0;
            anim_state5 = 0;
            rotation = 0;
            death_timer = -1;

            player_index = -1;

            switch (type)
            {
                case UIElementType.FIREBALL:

                    break;
            }
        }
        public void PostInitialize()
        {
            switch (type)
            {
                case UIElementType.FIREBALL:

                    break;
            }

        }
        /// <summary>
        /// Advances one frame: first the shared fade, then the type-specific animation. Types with
        /// no case in the switch below only fade.
        /// </summary>
        public void Update()
        {
            // While fading in, alpha climbs by fade_speed * FRAMETIME, capped at 1. While fading
            // out it drops, floored at 0. The death check sits in an else-if, so the element dies
            // on the first call that finds alpha already at 0, one call after it got there.
            if (fade_in)
            {
                if (alpha < 1)
                    alpha = Mathf.Min(1, alpha + fade_speed * RGame.FRAMETIME);
            }
            else
            {
                if (alpha > 0)
                {
                    alpha = Mathf.Max(0, alpha - fade_speed * RGame.FRAMETIME);
                }
                else if (fade_die && alive)
                {
                    // alive is cleared before the decrement, and the branch tests alive, so later
                    // calls cannot decrement the owner's count a second time.
                    alive = false;
                    game.ui_manager[owner].num_elements--;
                }
            }

            // Phases advance by a rate times RGame.FRAMETIME_RATIO and wrap with % 2π so the float
            // stays small. At rate 0.05 and a ratio of 1, one full pulse cycle takes about 126
            // calls.
            switch (type)
            {
                case UIElementType.LEVEL_PROGRESS:
                    // game.sub_state 6 holds anim_state4 at 1 and triples the pulse rate from 0.05
                    // to 0.15. The decay line after this if still runs in the same call, so the
                    // value stored at the end is 1 - FRAMETIME.
                    if (game.sub_state == 6)
                    {
                        anim_state4 = 1;
                        anim_state = (anim_state + 0.15f * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
                    }
                    else
                    {
                        anim_state = (anim_state + 0.05f * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
                    }
                    anim_state4 = Mathf.Max(0, anim_state4 - RGame.FRAMETIME * 1f);
                    // Maps the sine from [-1, 1] to [0, 1]. The draw methods use anim_state2
                    // directly as a Color.Lerp factor.
                    anim_state2 = 0.5f + Mathf.Sin(anim_state) * 0.5f;
                    break;
                case UIElementType.PAUSE_MENU:
                case UIElementType.TUTORIAL:
                    anim_state = (anim_state + 0.025f * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
                    anim_state2 = 0.5f + Mathf.Sin(anim_state) * 0.5f;
                    anim_state4 = Mathf.Max(0, anim_state4 - RGame.FRAMETIME * 3f);
                    break;
                case UIElementType.BALLISTIC_METER:
                    anim_state = (anim_state + 0.1f * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
                    anim_state2 = 0.5f + Mathf.Sin(anim_state) * 0.5f;
                    anim_state4 = Mathf.Max(0, anim_state4 - RGame.FRAMETIME * 1.5f);
                    break;
                case UIElementType.UPGRADE_PLAYER:
                    anim_state = (anim_state + 0.025f * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
                    anim_state2 = 0.5f + Mathf.Sin(anim_state) * 0.5f;
                    anim_state4 = Mathf.Max(0, anim_state4 - RGame.FRAMETIME * 2f);
                    break;
                // anim_state5 sweeps forward at 0.4 per FRAMETIME unit and drops by 2 once it
                // reaches 1, so it stays in roughly [-1, 1). DrawMenuBackdrop, which DrawBallistic
                // calls, multiplies it by 1280 to slide its accent lines across the screen.
                case UIElementType.FIREBALL:
                    anim_state = (anim_state + 0.05f * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
                    anim_state2 = 0.5f + Mathf.Sin(anim_state) * 0.5f;
                    anim_state5 += 0.4f * RGame.FRAMETIME;
                    if (anim_state5 >= 1f)
                        anim_state5 -= 2;
                    break;
                case UIElementType.RALVELIA:
                    anim_state = (anim_state + 0.05f * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
                    anim_state2 = 0.5f + Mathf.Sin(anim_state) * 0.5f;
                    break;
                // The interlude types count anim_state5 from 0 to 1 at 0.5 per FRAMETIME unit, but
                // only while alpha is above 0.99, so counting starts once the fade-in is
                // essentially done. DrawInterludeSpeed uses this value to blend its old and new
                // speed figures.
                case UIElementType.INTERLUDE_SPEED:
                case UIElementType.INTERLUDE_WEAPON:
                    anim_state = (anim_state + 0.05f * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
                    anim_state2 = 0.5f + Mathf.Sin(anim_state) * 0.5f;
                    anim_state4 = Mathf.Max(0, anim_state4 - RGame.FRAMETIME);
                    // On reaching 1, the value is clamped to 1. On the first such call only (flash
                    // still false), anim_state4 is set to FRAMETIME_RATIO; it then decays over
                    // later calls and brightens the speed labels.
                    if (anim_state5 >= 1f)
                    {
                        if (!flash)
                            anim_state4 = 1f * RGame.FRAMETIME_RATIO;
                        anim_state5 = 1;
                        flash = true;
                    }
                    else if (alpha > 0.99f)
                        anim_state5 += RGame.FRAMETIME * 0.5f;

                    // A death_timer above -1 means a countdown is armed. Clamping at 0 makes the
                    // equality test reliable. Because the timer then stays at 0, FadeAndDie runs
                    // again on every later call, which only repeats the same flag settings.
                    if (death_timer > -1)
                    {
                        death_timer = Mathf.Max(0, death_timer - RGame.FRAMETIME);
                        if (death_timer == 0)
                            FadeAndDie();
                    }
                    break;
                // Menu screens combine the pulse, a fast-decaying anim_state4 and the same [-1, 1)
                // sweep as the FIREBALL case, which DrawMenuBackdrop turns into moving lines.
                case UIElementType.DIFFICULTY_SELECT:
                case UIElementType.CREDIT_BG:
                case UIElementType.UPGRADE_BG:
                case UIElementType.OPTIONS_MENU:
                case UIElementType.MAIN_MENU:
                    anim_state = (anim_state + 0.05f * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
                    anim_state2 = 0.5f + Mathf.Sin(anim_state) * 0.5f;
                    anim_state4 = Mathf.Max(0, anim_state4 - RGame.FRAMETIME * 3f);
                    anim_state5 += 0.4f * RGame.FRAMETIME;
                    if (anim_state5 >= 1f)
                        anim_state5 -= 2;
                    break;
                // Text banners pulse and can carry an armed death_timer, so a caller can show a
                // message that fades out by itself after a set time.
                case UIElementType.JUST_TEXT:
                case UIElementType.JUST_TEXT2:
                case UIElementType.JUST_TEXT_MINOR:
                    anim_state = (anim_state + 0.05f * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
                    anim_state2 = 0.5f + Mathf.Sin(anim_state) * 0.5f;
                    anim_state4 = Mathf.Max(0, anim_state4 - RGame.FRAMETIME * 3f);
                    if (death_timer > -1)
                    {
                        death_timer = Mathf.Max(0, death_timer - RGame.FRAMETIME);
                        if (death_timer == 0)
                            FadeAndDie();
                    }
                    break;
                // anim_state3 decays here, but DrawAchievementsMenu and DrawMoreGamesMenu
                // overwrite it from alpha on every draw before reading it.
                case UIElementType.ACHIEVEMENT_MENU:
                case UIElementType.MORE_GAMES_MENU:
                    anim_state = (anim_state + 0.05f * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
                    anim_state2 = 0.5f + Mathf.Sin(anim_state) * 0.5f;
                    anim_state3 = Mathf.Max(0, anim_state3 - RGame.FRAMETIME * 3f);
                    anim_state4 = Mathf.Max(0, anim_state4 - RGame.FRAMETIME * 3f);
                    break;
                // Credit lines use anim_state4 as a start delay. While it is above 0, alpha is
                // forced to 0 and the line stays invisible. Afterwards the line moves by 0.75 *
                // FRAMETIME_RATIO per call in negative y, and an armed death_timer fades it out
                // when it reaches 0.
                case UIElementType.CREDIT:
                case UIElementType.CREDIT_TITLE:
                    anim_state = (anim_state + 0.05f * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
                    anim_state2 = 0.5f + Mathf.Sin(anim_state) * 0.5f;
                    anim_state4 = Mathf.Max(0, anim_state4 - RGame.FRAMETIME);
                    if (anim_state4 <= 0)
                        position.y -= 0.75f * RGame.FRAMETIME_RATIO;
                    else
                        alpha = 0;

                    if (death_timer > -1)
                    {
                        death_timer = Mathf.Max(0, death_timer - RGame.FRAMETIME);
                        if (death_timer == 0)
                            FadeAndDie();
                    }

                    break;
                case UIElementType.WAVE_SELECT:
                case UIElementType.CHALLENGE_SELECT:
                    anim_state = (anim_state + 0.05f * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
                    anim_state2 = 0.5f + Mathf.Sin(anim_state) * 0.5f;
                    anim_state4 = Mathf.Max(0, anim_state4 - RGame.FRAMETIME * 2f);
                    anim_state5 += 0.4f * RGame.FRAMETIME;
                    if (anim_state5 >= 1f)
                        anim_state5 -= 2;
                    break;
                // The achievement notice also holds alpha at 0 while anim_state4 is above 0. After
                // that the fade-in resumes, and the first call that finds flash set with alpha
                // above 0.5 plays audio cue 37 and clears flash. Initialize leaves flash false, so
                // the cue plays only if the caller sets it.
                case UIElementType.ACHIEVEMENT_ADD:
                    if (anim_state4 > 0)
                    {
                        alpha = 0;
                        anim_state4 = Mathf.Max(0, anim_state4 - RGame.FRAMETIME);
                    }
                    else
                    {
                        if (flash && alpha > 0.5f)
                            if (type == UIElementType.ACHIEVEMENT_ADD)
                            {
                                flash = false;
                                game.audio.PlayCue(37);
                            }
                        anim_state = (anim_state + 0.08f * RGame.FRAMETIME_RATIO) % (Mathf.PI * 2);
                        anim_state2 = 0.5f + 0.5f * Mathf.Sin(anim_state);
                        // Unlike the other types, this countdown runs only while death_timer is
                        // above 0. A timer left at 0 or -1 never reaches FadeAndDie here.
                        if (death_timer > 0)
                        {
                            death_timer = Mathf.Max(0, death_timer - RGame.FRAMETIME);
                            if (death_timer <= 0)
                                FadeAndDie();
                        }
                    }
                    break;


            }
        }
        /// <summary>
        /// Starts a fade-out that ends in death: Update then lowers alpha and, at 0, clears alive
        /// and decrements the owner's count. Repeated calls only set the same two flags again.
        /// </summary>
        public void FadeAndDie()
        {
            fade_die = true;
            fade_in = false;
        }
        /// <summary>
        /// Dispatches to one layout method per type. Each layout reads alpha and the anim_state
        /// slots written by Update, so the animations only move when Update is also called.
        /// UPGRADE_PLAYER and INTERLUDE_WEAPON have no case here and draw nothing from this method.
        /// </summary>
        public void Draw()
        {
            switch (type)
            {
                case UIElementType.LEVEL_PROGRESS:
                    DrawLevelProgress();
                    break;
                case UIElementType.PAUSE_MENU:
                    DrawPauseMenu();
                    break;
                case UIElementType.TUTORIAL:
                    DrawTutorial();
                    break;
                case UIElementType.INTERLUDE_SPEED:
                    DrawInterludeSpeed();
                    break;
                case UIElementType.FIREBALL:
                    DrawBallistic();
                    break;
                case UIElementType.RALVELIA:
                    DrawRalvelia();
                    break;
                case UIElementType.DIFFICULTY_SELECT:
                    DrawDifficultySelect();
                    break;
                case UIElementType.MAIN_MENU:
                    DrawMainMenu();
                    break;
                case UIElementType.JUST_TEXT2:
                    DrawJustText2();
                    break;
                case UIElementType.JUST_TEXT:
                    DrawJustText();
                    break;
                case UIElementType.JUST_TEXT_MINOR:
                    DrawJustTextMinor();
                    break;
                case UIElementType.CREDIT_BG:
                    DrawCreditBG();
                    break;
                case UIElementType.CREDIT:
                    DrawCredit();
                    break;
                case UIElementType.CREDIT_TITLE:
                    DrawCreditTitle();
                    break;
                case UIElementType.WAVE_SELECT:
                    DrawWavesNew();
                    break;
                case UIElementType.CHALLENGE_SELECT:
                    DrawChallengeNew();
                    break;
                case UIElementType.UPGRADE_BG:
                    DrawUpgradeBG();
                    break;
                case UIElementType.ACHIEVEMENT_ADD:
                    DrawAchievementAdd();
                    break;
                case UIElementType.ACHIEVEMENT_MENU:
                    DrawAchievementsMenu();
                    break;
                case UIElementType.OPTIONS_MENU:
                    DrawOptionsMenu();
                    break;
                case UIElementType.MORE_GAMES_MENU:
                    DrawMoreGamesMenu();
                    break;
                case UIElementType.BALLISTIC_METER:
                    DrawBallisticMeter();
                    break;
            }
        }
        /// <summary>
        /// Controls screen. It draws a black backdrop with a header, a bordered panel, two 40x40
        /// stick markers 280 to each side of position and a smaller marker for the ballistic
        /// button, each with a label.
        /// </summary>
        public void DrawTutorial()
        {
            // offset stays zero throughout this method, so unlike the other menus this screen does
            // not slide in.
            Vector2 offset = Vector2.zero;

            DrawHeaderAndBlackBackdrop("CONTROLS");
            Color c;

            float bx = 400;
            float by = 250;

            // The panel border is a quad 2 units larger in the pulsing color, drawn before the
            // black fill at the same center, which leaves a 2-unit outline.
            c = Color.Lerp(game.C_ui_o2, game.C_ui_hi2, anim_state2);
            Vector2 p = position + Vector2.up * 15;
            game.DrawQuadUI(p + offset, bx + 2, by + 2, c, alpha, 30);
            game.DrawQuadUI(p + offset, bx, by, game.C_black, alpha, 30);

            game.DrawQuadUI(p + offset, 1, by, game.C_ui_o0, alpha * 0.5f, 30);

            p = position - Vector2.right * 280 + Vector2.up * 130;
            game.DrawQuadUI(p + offset, 40, 40, c, alpha * 0.5f, 49);
            // The left and right labels swap with game.input.flip_controls, so each side names the
            // role its stick has under the current setting.
            DrawStringSmall(!game.input.flip_controls ? "MOVEMENT" : "MANUAL AIM/FIRE", p - Vector2.up * 60 + offset, 1, StringOffset.CENTER, c, 255);
            p.x = position.x + 280;
            game.DrawQuadUI(p + offset, 40, 40, c, alpha * 0.5f, 49);
            DrawStringSmall(game.input.flip_controls ? "MOVEMENT" : "MANUAL AIM/FIRE", p - Vector2.up * 60 + offset, 1, StringOffset.CENTER, c, 255);

            p.x = p.x - 90;
            p.y = p.y + 60;
            game.DrawQuadUI(p + offset, 30, 30, c, alpha * 0.5f, 49);
            game.DrawQuadUI(p + offset, 25, 25, c, alpha * 0.6f, 45);
            DrawStringSmall("ACTIVATE BALLISTICS MODE", p + Vector2.up * 53 + offset, 1, StringOffset.CENTER, c, 255);

            p.y = position.y + 290;
            p.x = position.x;

            DrawStringSmall("TAP TO CONTINUE", p - offset, STRING_OFFSET, StringOffset.CENTER, game.C_ui_o1, 255);
        }
        /// <summary>
        /// Lists four titles, each with a button at selections 0 to 3 and two description lines,
        /// plus BACK at selection 10. Rows are 118 apart and start 195 above position (-242 + 47).
        /// </summary>
        public void DrawMoreGamesMenu()
        {
            DrawMenuHeaderAndBackdrop("MORE GAMES");

            // The slide amount is squared so the motion eases out. Alpha 0 gives anim_state3 1 and
            // an offset of -500, alpha 0.5 gives 0.25 and -125, and alpha 1 gives 0.
            // DrawGameInfoAndButton recomputes its own offset from this field, so it has to be set
            // before those calls.
            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (-500 * anim_state3);

            Vector2 p = position - Vector2.up * 242 + offset;

            Color c = game.C_ui_bg2;
            // p already contains offset, and offset * STRING_OFFSET is added again, so this
            // caption starts 1.8 times further out and still arrives when alpha reaches 1.
            DrawStringSmall("OTHER EXCITING TITLES FROM RALVELIA", p + offset * STRING_OFFSET, STRING_OFFSET, StringOffset.CENTER, c, 255);
            p.y = p.y + 47;

            DrawGameInfoAndButton(p, "BOMBCATS SE", "HELP FUZZBALL AND FRIENDS RESCUE THE KITTENS", "NEARLY 200 LEVELS AND 5 MODES", 0);
            p.y = p.y + 118;
            DrawGameInfoAndButton(p, "FIREBALL SE", "EXPLOSIVE ARCADE-SURVIVAL GAME", "DODGE SWARMS OF ENEMIES IN 3 MODES", 1);
            p.y = p.y + 118;
            DrawGameInfoAndButton(p, "SLYDRIS", "ELEGANT AND UNIQUE PUZZLER WITH 3 MODES", "FINEST MOBILE PUZZLE GAME EVER (MODOJO.COM)", 2);
            p.y = p.y + 118;
            DrawGameInfoAndButton(p, "CRUSH", "INTENSE MINIMALISTIC PUZZLE GAME", "4-WAY UI SYSTEM, 3 MODES, 6 POWERS", 3);

            p.y = position.y + 275;
            p.x = p.x - 270;

            SelectAndDrawSmallMessageHighlightFade2("BACK", offset + p, 10, false);
        }
        /// <summary>
        /// Draws one title button and its two description lines. pos already includes the caller's
        /// slide offset, and the offset rebuilt from anim_state3 is added again, so the button
        /// moves at twice the caller's offset and the text at 1.5 times.
        /// </summary>
        public void DrawGameInfoAndButton(Vector2 pos, string title, string s1, string s2, int selection)
        {
            Vector2 offset = Vector2.right * (-500 * anim_state3);

            pos.x = pos.x - 270;
            SelectAndDrawSmallMessageHighlightFade2(title, pos + offset, selection, false);

            Color c = game.C_ui_bg3;

            pos.y = pos.y + 45;
            pos.x = pos.x - 150;
            DrawStringSmall(s1, pos + offset * 0.5f, STRING_OFFSET, StringOffset.LEFT, c, 255);

            pos.y = pos.y + 25;
            DrawStringSmall(s2, pos + offset * 0.5f, STRING_OFFSET, StringOffset.LEFT, c, 255);
        }
        /// <summary>
        /// Achievement list. It shows a summary line with the completed count and bonus
        /// enhancements, one row per achievement 23 units apart with a shaded band behind every
        /// even-indexed row, and BACK at selection 0.
        /// </summary>
        public void DrawAchievementsMenu()
        {
            DrawMenuHeaderAndBackdrop("ACHIEVEMENTS");

            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (-500 * anim_state3);

            Vector2 p = position - Vector2.up * 242 + offset;
            Color c = game.C_ui_bg2;

            int num_ach = game.achievements.GetAchievementCount();
            // The denominator is the length of achieve_complete, while the loop below runs to
            // Achievements.NUM_ACHIEVEMENTS. Each row indexes achieve_complete, achieve_names and
            // achieve_value, so those arrays need at least that many entries.
            string s1 = game.ConvertToScore(num_ach) + "/" + game.achievements.achieve_complete.Length.ToString();

            int num_up = game.GetAchievementUpgrades();
            // The plural suffix depends on the count: 1 gives (1 BONUS ENHANCEMENT), while 0 or 3
            // give the form ending ENHANCEMENTS).
            string s2 = "(" + num_up.ToString() + " BONUS ENHANCEMENT" + (num_up != 1 ? "S)" : ")");

            DrawStringSmall(s1 + " ACHIEVEMENTS COMPLETE " + s2, p, STRING_OFFSET, StringOffset.CENTER, c, 255);
            p.y = p.y + 25;

            c = game.C_ui_bg0;
            for (int i = 0; i < Achievements.NUM_ACHIEVEMENTS; i++)
            {
                if (i % 2 == 0)
                    DrawBoxGradientLeftRight(c, p, 640, SMALL_STRING, 255);

                DrawAchievementStat(p, i);
                p.y = p.y + 23;
            }

            p.y = position.y + 275;
            p.x = p.x - 270;

            SelectAndDrawSmallMessageHighlightFade2("BACK", offset + p, 0, false);

        }
        /// <summary>
        /// One achievement row, with the name left-aligned 300 left of pos and the value
        /// right-aligned 300 right of it. Completed rows pulse between two highlight colors, and a
        /// value of -1 or lower shows a dash.
        /// </summary>
        public void DrawAchievementStat(Vector2 pos, int ach_id)
        {
            Color c, c2;

            if (game.achievements.achieve_complete[ach_id])
            {
                c = c2 = Color.Lerp(game.C_ui_o2, game.C_ui_hi1, anim_state2);
            }
            else
                c = c2 = game.C_ui_fg0;

            pos.y = pos.y + 1;
            DrawStringSmall(game.achievements.achieve_names[ach_id], pos - Vector2.right * 300, STRING_OFFSET, StringOffset.LEFT, c2, 255);
            if (game.achievements.achieve_value[ach_id] > -1)
            {
                // Achievement 1 is formatted with FloatToStringTimeHours; every other id goes
                // through ConvertToScore.
                if (ach_id == 1)
                    DrawStringSmall(game.FloatToStringTimeHours(game.achievements.achieve_value[ach_id]), pos + Vector2.right * 300, STRING_OFFSET, StringOffset.RIGHT, c, 255);
                else
                    DrawStringSmall(game.ConvertToScore(game.achievements.achieve_value[ach_id]), pos + Vector2.right * 300, STRING_OFFSET, StringOffset.RIGHT, c, 255);
            }
            else
                DrawStringSmall("-", pos + Vector2.right * 300, 1, StringOffset.RIGHT, c, 255);
        }
        /// <summary>
        /// Achievement notice. It slides in from the right, with a positive offset unlike most
        /// menus, and draws a thin ACHIEVEMENT COMPLETE! strip 34 units above position. Below it a
        /// larger bar carries display_string in black at scale 1.15.
        /// </summary>
        public void DrawAchievementAdd()
        {

            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (500 * anim_state3);

            Color c = game.C_ui_hi1;
            offset.y = offset.y - 34;

            DrawBoxGradientLeft(c, position - Vector2.right * 300 - Vector2.up * 13 + offset, 450, 1, 255);
            DrawBoxGradientLeft(c, position - Vector2.right * 300 + Vector2.up * 13 + offset, 450, 1, 255);

            c = game.C_ui_o1;
            DrawBoxGradientLeft(c, position - Vector2.right * 300 + Vector2.up * 0 + offset, 450, SMALL_STRING, 255);

            c = Color.Lerp(game.C_ui_o2, game.C_ui_hi1, anim_state2);
            DrawStringSmall("ACHIEVEMENT COMPLETE!", position + offset + Vector2.up, STRING_OFFSET, StringOffset.RIGHT, c, 255);

            // Undoes the -34 applied above, so the main bar sits on position while keeping the
            // horizontal slide.
            offset.y = offset.y + 34;
            DrawBoxGradientLeft(game.C_ui_o1, position - Vector2.right * 350 + Vector2.up * 0 + offset, 500, 18, 255);
            c = Color.Lerp(game.C_ui_o2, game.C_ui_hi2, anim_state2);
            DrawBoxGradientLeft(c, position - Vector2.right * 350 + Vector2.up * 0 + offset, 500, 16, 255);

            c = game.C_black;
            DrawStringSmall(display_string, position + offset + Vector2.up, 1.15f, StringOffset.RIGHT, c, 255);
        }
        /// <summary>
        /// Hint-sized button keyed to game.menu_selection. When fade is true, nothing is drawn or
        /// tested at all. While the element is dying, the button is drawn but no longer hit-tested,
        /// so the mouse cannot select items on a menu that is leaving.
        /// </summary>
        public void SelectAndDrawHintHighlightFade(string s, Vector2 pos, int selection, bool fade)
        {
            if (!fade)
            {
                if (!fade_die)
                    TestMouseInRect(pos, 250, 25, selection);

                bool h = game.menu_selection == selection;
                DrawButtonHintLeft(s, pos, h);
            }
        }
        /// <summary>
        /// Mid-height button wrappers. Names ending in 2 compare against game.menu_selection2, the
        /// others against game.menu_selection. The hit test covers 540 by 70 around pos and is
        /// skipped when the item is faded or the element is dying.
        /// </summary>
        public void SelectAndDrawMidMessageHighlightFade2(string s, Vector2 pos, int selection, bool fade)
        {
            if (!fade && !fade_die)
                TestMouseInRect(pos, 270, 35, selection);

            bool h = game.menu_selection2 == selection;
            DrawMidMessageHighlightFade(s, pos, h, fade);
        }
        public void SelectAndDrawMidMessageHighlightFade2Right(string s, Vector2 pos, int selection, bool fade)
        {
            if (!fade && !fade_die)
                TestMouseInRect(pos, 270, 35, selection);

            bool h = game.menu_selection2 == selection;
            DrawMidMessageHighlightFadeRight(s, pos, h, fade);
        }
        public void SelectAndDrawHintHighlightFadeRight(string s, Vector2 pos, int selection, bool fade)
        {
            if (!fade)
            {
                if (!fade_die)
                    TestMouseInRect(pos, 250, 25, selection);

                bool h = game.menu_selection == selection;
                DrawButtonHintRight(s, pos, h);
            }
        }
        public void SelectAndDrawHintHighlightFade2Right(string s, Vector2 pos, int selection, bool fade)
        {
            if (!fade)
            {
                if (!fade_die)
                    TestMouseInRect(pos, 250, 25, selection);

                bool h = game.menu_selection2 == selection;
                DrawButtonHintRight(s, pos, h);
            }
        }
        /// <summary>
        /// Small message button on game.menu_selection. A faded item is still drawn, in background
        /// colors, but it is not hit-tested.
        /// </summary>
        public void SelectAndDrawSmallMessageHighlightFade(string s, Vector2 pos, int selection, bool fade)
        {
            if (!fade && !fade_die)
                TestMouseInRect(pos, 270, 35, selection);

            bool h = game.menu_selection == selection;
            DrawSmallMessageHighlightFade(s, pos, h, fade);
        }
        public void SelectAndDrawSmallMessageHighlightFadeRight(string s, Vector2 pos, int selection, bool fade)
        {
            if (!fade && !fade_die)
                TestMouseInRect(pos, 270, 35, selection);

            bool h = game.menu_selection == selection;
            DrawSmallMessageHighlightFadeRight(s, pos, h, fade);
        }
        public void SelectAndDrawSmallMessageHighlightFade2(string s, Vector2 pos, int selection, bool fade)
        {
            if (!fade && !fade_die)
                TestMouseInRect(pos, 270, 35, selection);

            bool h = game.menu_selection2 == selection;
            DrawSmallMessageHighlightFade(s, pos, h, fade);
        }
        public void SelectAndDrawSmallMessageHighlightFade2Right(string s, Vector2 pos, int selection, bool fade)
        {
            if (!fade && !fade_die)
                TestMouseInRect(pos, 270, 35, selection);

            bool h = game.menu_selection2 == selection;
            DrawSmallMessageHighlightFadeRight(s, pos, h, fade);
        }
        /// <summary>
        /// Toggle row. h2 marks the row whose index equals game.stage_select, which gets a filled
        /// marker, and h marks the row under menu_selection2; both can be true at once. The hit
        /// area is 540 by 60.
        /// </summary>
        public void SelectAndDrawToggleFade2(string s, Vector2 pos, int selection, bool fade)
        {
            if (!fade && !fade_die)
                TestMouseInRect(pos, 270, 30, selection);


            bool h2 = game.stage_select == selection;
            bool h = game.menu_selection2 == selection;
            DrawToggleFade(s, pos, h2, h, fade);
        }
        /// <summary>
        /// These two upgrade wrappers hit-test without checking fade or fade_die. amount decides
        /// how many of the two markers are filled.
        /// </summary>
        public void SelectAndDrawToggleFadeDouble(string s, Vector2 pos, int selection, int amount)
        {
            TestMouseInRect(pos, 270, 30, selection);

            bool h = game.menu_selection2 == selection;
            DrawToggleFadeDouble(s, pos, amount, h);
        }
        public void SelectAndDrawToggleFadeDoubleRight(string s, Vector2 pos, int selection, int amount)
        {
            TestMouseInRect(pos, 270, 30, selection);

            bool h = game.menu_selection2 == selection;
            DrawToggleFadeDoubleRight(s, pos, amount, h);
        }
        /// <summary>
        /// Builds a rectangle centered on pos with half-extents x and y and, if the first mouse
        /// position lies inside it, writes selection to game.mouse_menu_selection. Calls run in
        /// draw order, so where areas overlap the last item drawn wins. For x 270 and y 35 at pos
        /// (100, 50), the area spans x -170 to 370 and y 15 to 85.
        /// </summary>
        public void TestMouseInRect(Vector2 pos, float x, float y, int selection)
        {
            Rect r = new Rect(pos.x - x, pos.y - y, x * 2, y * 2);
            if (r.Contains(game.mouse_position[0]))
                game.mouse_menu_selection = selection;
        }
        /// <summary>
        /// Enhancement screen. It draws a black panel with a header and the remaining count, five
        /// upgrade rows on each side (ids 0-4 left, 5-9 right) with descriptions, and DONE at
        /// selection 10.
        /// </summary>
        public void DrawUpgradeBG()
        {
            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (-500 * anim_state3);

            Vector2 p = position - Vector2.up * 240;

            Color c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2);
            DrawBox(c, RGame.SCREEN_CENTER - Vector2.up * 267, 640, 1, 255);
            DrawBox(c, RGame.SCREEN_CENTER + Vector2.up * 267, 640, 1, 255);

            c = game.C_black;
            DrawBox(c, RGame.SCREEN_CENTER, 640, 266, 240);

            c = game.C_ui_o2;
            DrawBox(c, p, 640, 22, 255);

            c = game.C_ui_o1;
            DrawBox(c, p + Vector2.up * 23, 640, 1, 255);
            DrawBox(c, p - Vector2.up * 23, 640, 1, 255);

            c = game.C_black;
            DrawStringLarge("ENHANCEMENTS", p + Vector2.up * 2 - offset * 2, 1, StringOffset.CENTER, c, 255);

            // The remaining-count text switches to a background color once no enhancements are
            // left, and pulses while some remain.
            c = game.GetUpgradesLeft() <= 0 ? game.C_ui_bg3 : Color.Lerp(game.C_ui_hi2, game.C_ui_o1, anim_state2);

            p.y = p.y + 40;

            // Only a count of exactly 1 drops the S, as in 1 ENHANCEMENT REMAINING.
            DrawStringSmall(game.GetUpgradesLeft() + " ENHANCEMENT" + (game.GetUpgradesLeft() != 1 ? "S" : string.Empty) + " REMAINING", p - offset * 1.5f, STRING_OFFSET, StringOffset.CENTER, c, 255);

            // Columns sit 270 from center, or 305 when UnityManager.iphone5 is set. Rows advance
            // 78 units per upgrade: 38 to the description and 40 to the next row.
            p = position - Vector2.right * (!UnityManager.iphone5 ? 270 : 305) - Vector2.up * 160;

            for (int i = 0; i < 5; i++)
            {
                SelectAndDrawToggleFadeDouble(game.GetUpgradeNames(i), p + offset * 1.4f, i, game.GetUpgradeValue(i));
                p.y = p.y + 38;
                DrawStringSmall(game.GetUpgradeDesc(i), p - Vector2.right * 180 + offset * STRING_OFFSET, STRING_OFFSET, StringOffset.LEFT, game.C_ui_o1, 255);
                p.y = p.y + 40;
            }


            p = position + Vector2.right * (!UnityManager.iphone5 ? 270 : 305) - Vector2.up * 160;
            for (int i = 0; i < 5; i++)
            {
                int id = i + 5;

                // In practice mode, id 9 is replaced by a label and a note drawn at 192/255 alpha
                // with no toggle and no hit test, so it cannot be selected there.
                if (id == 9 && game.practice)
                {
                    DrawStringSmall("SCORE BOOST", p + Vector2.up * 2 + Vector2.right * 130 - offset * 1.4f, 1.3f, StringOffset.RIGHT, game.C_ui_o0, 192);
                    p.y = p.y + 38;
                    DrawStringSmall("NOT AVAILABLE IN PRACTICE", p + Vector2.right * 180 - offset * STRING_OFFSET, STRING_OFFSET, StringOffset.RIGHT, game.C_ui_o0, 192);
                }
                else
                {
                    SelectAndDrawToggleFadeDoubleRight(game.GetUpgradeNames(id), p - offset * 1.4f, id, game.GetUpgradeValue(id));
                    p.y = p.y + 38;
                    DrawStringSmall(game.GetUpgradeDesc(id), p + Vector2.right * 180 - offset * STRING_OFFSET, STRING_OFFSET, StringOffset.RIGHT, game.C_ui_o1, 255);
                }
                p.y = p.y + 40;
            }

            p.x = position.x + 270;
            p.y = position.y + 233;

            // DONE gets fade = true while enhancements remain. It is drawn greyed and skips the
            // hit test until GetUpgradesLeft() is 0 or less.
            SelectAndDrawSmallMessageHighlightFade2Right("DONE", p - offset * 1.4f, 10, game.GetUpgradesLeft() > 0);
        }
        /// <summary>
        /// Challenge select. Stage toggles sit on the left, with the selection equal to the stage
        /// index and the marker on game.stage_select, each with its best score and extra text. The
        /// right side shows the composite score and a ten-row scoreboard, with START at 9, BACK at
        /// 10 and a line describing the selected stage.
        /// </summary>
        public void DrawChallengeNew()
        {
            DrawMenuHeaderAndBackdrop("CHALLENGES");

            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (-500 * anim_state3);

            Vector2 p = position - Vector2.up * 230 - Vector2.right * 270;

            DrawStringSmall("STAGE SELECT", p + offset, 1, StringOffset.CENTER, game.C_ui_fg1, 255);
            p.y = p.y + 45;

            string s;
            // There are RGame.CHALLENGES rows at 78 units each. challenge_scores and
            // challenge_extra are indexed by stage, so they need that many entries. Stage indexes
            // share the selection numbers with START (9) and BACK (10).
            for (int i = 0; i < RGame.CHALLENGES; i++)
            {
                SelectAndDrawToggleFade2(game.GetChallengeName(i), p + offset * 1.4f, i, false);
                p.y = p.y + 38;

                s = game.ConvertToScore(game.challenge_scores[i]) + " - " + game.challenge_extra[i];
                DrawStringSmall(s, p + offset * STRING_OFFSET, STRING_OFFSET, StringOffset.CENTER, game.C_ui_o1, 255);

                p.y = p.y + 40;
            }

            p = position - Vector2.up * 280 + Vector2.right * 390;
            DrawBoxGradientLeft(game.C_ui_fg0, p - offset, 240, 15, 255);
            DrawStringSmall(game.ConvertToScore(game.composite_score), p - offset + Vector2.right * 80 + Vector2.up, 1, StringOffset.RIGHT, game.C_black, 255);

            p = position - Vector2.up * 230 + Vector2.right * 290;
            DrawMinorRightHeader(p - offset, "BEST STAGE SCORES");
            p.y = p.y + 45;

            // The scoreboard reads sb_scores and sb_extras at indexes 0-9, shades the odd rows and
            // steps 39 units per row.
            for (int i = 0; i < 10; i++)
            {
                if (i % 2 == 1)
                    DrawBoxGradientLeft(game.C_ui_bg1, p - offset + Vector2.right * 25, 290, LARGE_STRING, 255);

                DrawStringSmall(game.ConvertToScore(game.sb_scores[i]), p - offset, 1, StringOffset.RIGHT, game.C_ui_o2, 255);
                DrawStringSmall(game.sb_extras[i], p - offset + Vector2.right * 30, STRING_OFFSET, StringOffset.LEFT, game.C_ui_fg0, 255);

                p.y = p.y + 39;
            }

            p.y = position.y + 275;

            p.x = position.x + 270;
            SelectAndDrawSmallMessageHighlightFade2Right("START", p - offset, 9, false);
            p.x = position.x - 270;
            SelectAndDrawSmallMessageHighlightFade2("BACK", offset + p, 10, false);

            p.x = position.x;
            p.y = p.y - 60;
            DrawStringSmall(game.GetChallengeName(game.stage_select) + ": " + game.challenge_info, p + offset * 0.5f, 1, StringOffset.CENTER, game.C_ui_o1, 255);
        }
        /// <summary>
        /// Wave select. It shows eight wave toggles 55 apart, labelled from game.start_wave;
        /// entries above game.HighestWaveSelection() are drawn faded and are not hit-tested. It
        /// also draws a ten-row scoreboard, START at 9 and BACK at 10.
        /// </summary>
        public void DrawWavesNew()
        {
            DrawMenuHeaderAndBackdrop("WAVES");

            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (-500 * anim_state3);

            Vector2 p = position - Vector2.up * 230 - Vector2.right * 270;

            DrawStringSmall("WAVE SELECT", p + offset, 1, StringOffset.CENTER, game.C_ui_fg1, 255);
            p.y = p.y + 40;


            for (int i = 0; i < 8; i++)
            {
                SelectAndDrawToggleFade2("WAVE " + game.start_wave[i], p + offset * 1.4f, i, i > game.HighestWaveSelection());
                p.y = p.y + 55;
            }

            p = position - Vector2.up * 230 + Vector2.right * 290;
            DrawMinorRightHeader(p - offset, "BEST TOTAL SCORES");
            p.y = p.y + 45;

            for (int i = 0; i < 10; i++)
            {
                if (i % 2 == 1)
                    DrawBoxGradientLeft(game.C_ui_bg1, p - offset + Vector2.right * 25, 290, LARGE_STRING, 255);

                DrawStringSmall(game.ConvertToScore(game.sb_scores[i]), p - offset, 1, StringOffset.RIGHT, game.C_ui_o2, 255);
                DrawStringSmall(game.sb_extras[i], p - offset + Vector2.right * 30, STRING_OFFSET, StringOffset.LEFT, game.C_ui_fg0, 255);

                p.y = p.y + 39;
            }

            p.y = position.y + 275;
            p.x = position.x + 270;
            SelectAndDrawSmallMessageHighlightFade2Right("START", p - offset, 9, false);
            p.x = position.x - 270;

            SelectAndDrawSmallMessageHighlightFade2("BACK", offset + p, 10, false);
        }
        /// <summary>
        /// Round button at selection 11. When game.GameCenterActive() returns false, the button is
        /// not hit-tested and its boxes are drawn at 64/255 alpha (the quad at 0.25). A highlight
        /// from menu_selection2 still draws it at full strength.
        /// </summary>
        public void DrawGameCenter(Vector2 pos)
        {
            // Game Center

            bool inactive = !game.GameCenterActive();

            const int sel = 11;
            if (!inactive)
                TestMouseInRect(pos, 100, 30, sel);

            bool h = game.menu_selection2 == sel;

            if (h)
            {
                DrawBoxGradientLeftRight(game.C_ui_o1, pos, 100, LARGE_STRING - 3, 255);
                DrawBoxGradientLeftRight(game.C_ui_hi1, pos - Vector2.up * 18, 100, 1, 255);
                DrawBoxGradientLeftRight(game.C_ui_hi1, pos + Vector2.up * 18, 100, 1, 255);

                game.DrawQuadUI(pos, 15, 15, game.C_ui_hi2, 1, 60);
            }
            else
            {
                DrawBoxGradientLeftRight(game.C_ui_o0, pos, 100, LARGE_STRING - 3, !inactive ? 255 : 64);
                DrawBoxGradientLeftRight(game.C_ui_o1, pos - Vector2.up * 18, 100, 1, !inactive ? 255 : 64);
                DrawBoxGradientLeftRight(game.C_ui_o1, pos + Vector2.up * 18, 100, 1, !inactive ? 255 : 64);

                game.DrawQuadUI(pos, 15, 15, game.C_ui_o2, !inactive ? 1 : 0.25f, 60);
            }
        }
        /// <summary>
        /// Header label on a bar drawn with DrawBoxGradientLeft, shifted right by LARGE_STRING when
        /// UnityManager.iphone5 is set. DrawMinorLeftHeader is its mirror, using
        /// DrawBoxGradientRight and a leftward shift.
        /// </summary>
        public void DrawMinorRightHeader(Vector2 pos, string s)
        {
            if (UnityManager.iphone5)
                pos.x = pos.x + LARGE_STRING;

            DrawBoxGradientLeft(game.C_white5, pos, 290, LARGE_STRING - 4, 255);
            DrawBoxGradientLeft(game.C_ui_o0, pos - Vector2.up * 17, 290, 1, 255);
            DrawBoxGradientLeft(game.C_ui_o0, pos + Vector2.up * 17, 290, 1, 255);
            DrawStringSmall(s, pos + Vector2.up, 1, StringOffset.CENTER, game.C_black, 255);
        }
        public void DrawMinorLeftHeader(Vector2 pos, string s)
        {
            if (UnityManager.iphone5)
                pos.x = pos.x - LARGE_STRING;

            DrawBoxGradientRight(game.C_white5, pos, 290, LARGE_STRING - 4, 255);
            DrawBoxGradientRight(game.C_ui_o0, pos - Vector2.up * 17, 290, 1, 255);
            DrawBoxGradientRight(game.C_ui_o0, pos + Vector2.up * 17, 290, 1, 255);
            DrawStringSmall(s, pos + Vector2.up, 1, StringOffset.CENTER, game.C_black, 255);
        }
        /// <summary>
        /// In-game HUD. The left side shows the score (or PRACTICE) with best score and multiplier;
        /// the right side shows lives, the next extra life and the wave or stage. A PAUSE button
        /// sits in the center with a progress bar under it. The side panels slide in using
        /// anim_state3, and the stat boxes spread by 200 * anim_state3 while fading in.
        /// </summary>
        public void DrawLevelProgress()
        {
            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (500 * anim_state3);

            // Side panels sit 300 from center, or 335 when UnityManager.iphone5 is set.
            Vector2 p = position - Vector2.right * (!UnityManager.iphone5 ? 300 : 335);
            Color c = game.C_ui_bg0;
            DrawBoxGradientRight(c, p, 250, LARGE_STRING, 255);
            c = Color.Lerp(game.C_ui_bg4, game.C_ui_fg1, game.score_recent_fade);
            string s = game.ConvertToScore(game.score_total);

            if (game.practice)
                DrawStringLarge("PRACTICE", p - Vector2.right * 150 + Vector2.up * 2 - offset * 1.2f, STRING_OFFSET, StringOffset.LEFT, c, 255);
            else
            {
                DrawStringLarge(s, p - Vector2.right * 150 + Vector2.up * 2 - offset * 1.2f, STRING_OFFSET, StringOffset.LEFT, c, 255);
                p.y = p.y + 35;
                DrawSmallStatsLeft("BEST SCORE", game.ConvertToScore(game.player_score), p - Vector2.right * 60, 110, 200 * anim_state3);
                p.y = p.y + 26;
                // score_multiplier is stored in tenths, so 25 shows 2.5x and 10 shows 1.0x.
                DrawSmallStatsLeft("MULTIPLIER", (game.score_multiplier / 10) + "." + (game.score_multiplier % 10) + "x", p - Vector2.right * 60, 110, 200 * anim_state3);
            }

            p = position + Vector2.right * (!UnityManager.iphone5 ? 300 : 335);
            c = game.C_ui_bg0;
            DrawBoxGradientLeft(c, p, 250, LARGE_STRING, 255);

            // The lives text pulses in warning colors once num_lives is below 1. A value of -1 or
            // below replaces it with GAME OVER, and exactly 1 uses the singular LIFE.
            c = game.num_lives >= 1 ? game.C_ui_bg4 : Color.Lerp(game.C_ui_o2, game.C_ui_o0, anim_state2);

            if (game.num_lives > -1)
                s = game.num_lives + (game.num_lives != 1 ? " LIVES" : " LIFE");
            else
                s = "GAME OVER";
            DrawStringLarge(s, p + Vector2.right * 150 + Vector2.up * 2 + offset * 1.2f, STRING_OFFSET, StringOffset.RIGHT, c, 255);
            p.y = p.y + 35;
            // NEXT 1UP appears only outside practice and outside challenges (challenge below 0).
            // Otherwise the last stat moves up by 26 units.
            if (!game.practice && game.challenge < 0)
            {
                DrawSmallStatsRight("NEXT 1UP", game.ConvertToScore(game.next_life_score), p + Vector2.right * 60, 110, 200 * anim_state3);
                p.y = p.y + 26;
            }
            DrawSmallStatsRight(game.challenge >= 0 ? "STAGE" : "WAVE ", game.challenge >= 0 ? game.GetChallengeName(game.challenge) : game.wave_num.ToString(), p + Vector2.right * 60, 110, 200 * anim_state3);

            p = position;
            p.y = p.y + 30;

            // The PAUSE button uses brighter colors while game.paused is set.
            c = !game.paused ? game.C_ui_o0 : game.C_ui_o1;
            game.DrawQuadUI(p, 80, 11, c, 1, 27);

            c = !game.paused ? game.C_ui_o1 : game.C_ui_hi1;
            game.DrawQuadUI(p + Vector2.up * SMALL_STRING, 80, 1, c, 1, 27);
            game.DrawQuadUI(p - Vector2.up * SMALL_STRING, 80, 1, c, 1, 27);

            DrawStringSmall("PAUSE", p + Vector2.up, STRING_OFFSET, StringOffset.CENTER, c, 255);

            p.y = p.y - 30;

            float bar;
            float text_blend;
            // Bar source: in a challenge it is c_timer over RGame.CHALLENGE_TIME, with the text
            // pulsing while c_timer is under 10. Otherwise it is kills over the kill goal: 30 of
            // 120 gives 0.25, so the inner bar gets half-width 196 * 0.25 = 49, centered on p.
            if (game.challenge > -1)
            {
                s = game.FloatToStringTime(game.c_timer);
                bar = game.c_timer / RGame.CHALLENGE_TIME;
                text_blend = game.c_timer < 10 ? anim_state2 : 0;
            }
            else
            {
                s = game.enemies_killed + "/" + game.d_kill_goal;
                bar = (float)game.enemies_killed / (float)game.d_kill_goal;
                text_blend = game.score_recent_fade;
            }

            c = game.C_ui_bg1;
            // Three nested boxes of half-width 200, 198 and 196 * bar make a border, a black gap
            // and the fill.
            DrawBox(c, p, 200, SMALL_STRING, 255);
            c = game.C_black;
            DrawBox(c, p, 198, 10, 255);

            c = game.C_ui_bg2;
            DrawBox(c, p, 196 * bar, 8, 255);

            c = Color.Lerp(game.C_ui_bg4, game.C_ui_fg1, text_blend);
            DrawStringSmall(s, p + Vector2.up + offset * 0.6f, STRING_OFFSET, StringOffset.CENTER, c, 255);

        }
        /// <summary>
        /// Ballistic meter for player 0. It draws a bordered bar that switches to pulsing colors
        /// while super_firing, a count of whole meter units, and two stacked bars for the first and
        /// second unit. A flickering BALLISTIC label appears while super fire is active.
        /// </summary>
        public void DrawBallisticMeter()
        {
            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = position + Vector2.right * (300 + 500 * anim_state3);

            if (UnityManager.iphone5)
                offset.x = offset.x + 25;

            Color c;
            bool super = game.player_manager.player[0].super_firing;
            if (super)
                c = Color.Lerp(game.C_ui_hi1, game.C_ui_hi2, anim_state2);
            else
                c = game.C_ui_o1;

            DrawBoxGradientLeft(c, offset - Vector2.up * 18, 250, 1, 255);
            DrawBoxGradientLeft(c, offset + Vector2.up * 18, 250, 1, 255);

            if (super)
                c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2);
            else
                c = game.C_red2;

            DrawBoxGradientLeft(c, offset, 250, LARGE_STRING - 3, 255);

            offset.x = offset.x - 115;

            float f = game.player_manager.player[0].super_meter;

            // Below one unit the count shows a dim x0 at 128/255 alpha. From one unit up it shows
            // the truncated whole count, so 1.7 shows x1.
            if (f < 1)
            {
                game.DrawQuadUI(offset, LARGE_STRING, LARGE_STRING, game.C_red3, 0.5f, 46);
                c = game.C_ui_o1;
                DrawStringSmall("x0", offset + Vector2.up * 1.5f, 1.2f, StringOffset.CENTER, c, 128);
            }
            else
            {
                game.DrawQuadUI(offset, LARGE_STRING, LARGE_STRING, game.C_red3, 1, 46);
                c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2 * 0.5f);
                DrawStringSmall("x" + ((int)f), offset + Vector2.up * 1.5f, 1.2f, StringOffset.CENTER, c, 255);
            }

            // The meter splits across two bars. With super_meter 1.7, the bar at y - 8 gets min(1,
            // 1.7) = 1 and the bar at y + 8 gets max(0, 1.7 - 1) = 0.7.
            f = Mathf.Min(1, f);

            offset.y = offset.y - 8;
            offset.x = offset.x + 150;

            DrawBar(offset, f);

            offset.y = offset.y + 16;

            f = Mathf.Max(0, game.player_manager.player[0].super_meter - 1);

            DrawBar(offset, f);

            offset.y = offset.y - 8;

            if (super)
            {

                // game.rand_blend slots 6, 7 and 8 drive the flicker of the label color, the label
                // scale and the glow alpha.
                game.DrawQuadUI(offset, 216, 14, game.C_red5, 0.7f + 0.3f * game.rand_blend[8], 34);
                c = Color.Lerp(game.C_ui_o1, game.C_ui_hi2, game.rand_blend[6]);
                DrawStringSmall("BALLISTIC", offset + Vector2.up * 1.5f, 1.2f + 0.1f * game.rand_blend[7], StringOffset.CENTER, c, 255);
            }
        }
        /// <summary>
        /// Draws one meter bar. A bar value of exactly 1 gets the full look with a glow quad.
        /// Otherwise the fill is anchored at the right end: adjust.x = BAR_WIDTH * (1 - bar) moves
        /// the center right while the half-width shrinks to BAR_WIDTH * bar. So bar 0.5 fills from
        /// offset.x to offset.x + 120, and bar 0 has zero width.
        /// </summary>
        public void DrawBar(Vector2 offset, float bar)
        {
            Color c;
            Vector2 adjust = Vector2.zero;

            // The track and fill colors lerp by anim_state4, which the BALLISTIC_METER case of
            // Update decays toward 0 at 1.5 per FRAMETIME unit.
            c = Color.Lerp(game.C_red3, game.C_ui_o2, anim_state4);
            DrawBox(c, offset, 122, 6, 255);

            if (bar == 1)
            {

                DrawBox(game.C_red5, offset, BAR_WIDTH, 4, 255);
                DrawBoxGradientRight(game.C_ui_o2, offset, BAR_WIDTH, 4, 255);

                game.DrawQuadUI(offset, 168, 8, game.C_ui_hi2, 0.3f + 0.4f * game.rand_blend[7], 34);
            }
            else
            {
                c = game.C_red1;
                DrawBox(c, offset, BAR_WIDTH, 4, 255);
                adjust.x = BAR_WIDTH * (1 - bar);
                DrawBox(game.C_red3, offset + adjust, BAR_WIDTH * bar, 4, 255);

                c = Color.Lerp(game.C_ui_o2, game.C_ui_hi1, anim_state4);
                DrawBoxGradientRight(c, offset + adjust, BAR_WIDTH * bar, 4, 255);
            }

        }
        /// <summary>
        /// Label and value pair whose backing boxes and text positions move with width2.
        /// DrawLevelProgress passes 200 * anim_state3, so the pair spreads while fading and settles
        /// when width2 is 0. It shifts left by LARGE_STRING when UnityManager.iphone5 is set;
        /// DrawSmallStatsRight is its mirror.
        /// </summary>
        public void DrawSmallStatsLeft(string s1, string s2, Vector2 pos, float width, float width2)
        {
            if (UnityManager.iphone5)
                pos.x = pos.x - LARGE_STRING;

            Color c = game.C_ui_bg0;
            DrawBoxGradientRight(c, pos + Vector2.right * (width + width2), width, SMALL_STRING, 255);
            DrawBox(c, pos - Vector2.right * (width - width2) + Vector2.up * 11, width + width2, 1, 255);
            DrawBox(c, pos - Vector2.right * (width - width2) - Vector2.up * 11, width + width2, 1, 255);

            c = game.C_ui_bg3;
            DrawStringSmall(s1, pos - Vector2.right * (3 - width2) + Vector2.up, 0.75f, StringOffset.RIGHT, c, 255);
            c = game.C_ui_bg4;
            DrawStringSmall(s2, pos + Vector2.right * (3 + width2) + Vector2.up, 0.75f, StringOffset.LEFT, c, 255);
        }
        public void DrawSmallStatsRight(string s1, string s2, Vector2 pos, float width, float width2)
        {
            if (UnityManager.iphone5)
                pos.x = pos.x + LARGE_STRING;

            Color c = game.C_ui_bg0;
            DrawBoxGradientLeft(c, pos - Vector2.right * (width + width2) + Vector2.up * 11, width, 1, 255);
            DrawBoxGradientLeft(c, pos - Vector2.right * (width + width2) - Vector2.up * 11, width, 1, 255);
            DrawBox(c, pos + Vector2.right * (width - width2), width + width2, SMALL_STRING, 255);

            c = game.C_ui_bg3;
            DrawStringSmall(s1, pos - Vector2.right * (3 + width2) + Vector2.up, 0.75f, StringOffset.RIGHT, c, 255);
            c = game.C_ui_bg4;
            DrawStringSmall(s2, pos + Vector2.right * (3 - width2) + Vector2.up, 0.75f, StringOffset.LEFT, c, 255);
        }
        /// <summary>
        /// Large button with three looks. Highlighted pulses at 295 wide; faded uses background
        /// colors and black text; normal uses the C_ui_o colors with a 192/255 fill. Highlight is
        /// checked first, so a faded item still shows the highlighted look when its selection
        /// matches. Text is left-aligned 170 left of pos at scale 1.3.
        /// </summary>
        public void DrawSmallMessageHighlightFade(string s, Vector2 pos, bool highlight, bool fade)
        {
            Vector2 offset = Vector2.zero;

            if (UnityManager.iphone5)
                pos.x = pos.x - LARGE_STRING;

            Color c;

            if (highlight)
            {
                c = Color.Lerp(game.C_ui_hi1, game.C_ui_hi2, anim_state2);
                DrawBoxGradientRight(c, pos + offset - Vector2.up * 29, 295, 1, 255);
                DrawBoxGradientRight(c, pos + offset + Vector2.up * 29, 295, 1, 255);

                c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, 0.2f + anim_state2 * STRING_OFFSET);

                DrawBoxGradientRight(c, pos + offset + Vector2.up * 0, 295, 28, 255);

                c = Color.Lerp(game.C_ui_hi1, game.C_ui_hi2, anim_state2);
                DrawStringSmall(s, pos + offset + Vector2.up * 2 - Vector2.right * 170, 1.3f, StringOffset.LEFT, c, 255);
            }
            else
            {
                if (fade)
                {
                    c = game.C_ui_bg1;
                    DrawBoxGradientRight(c, pos + offset - Vector2.up * 29, 290, 1, 255);
                    DrawBoxGradientRight(c, pos + offset + Vector2.up * 29, 290, 1, 255);

                    c = game.C_ui_bg2;

                    DrawBoxGradientRight(c, pos + offset + Vector2.up * 0, 290, 28, 255);

                    c = game.C_black;
                }
                else
                {
                    c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2 * 0.6f);
                    DrawBoxGradientRight(c, pos + offset - Vector2.up * 29, 290, 1, 255);
                    DrawBoxGradientRight(c, pos + offset + Vector2.up * 29, 290, 1, 255);

                    c = game.C_ui_o0;

                    DrawBoxGradientRight(c, pos + offset + Vector2.up * 0, 290, 28, 192);

                    c = game.C_ui_o1;
                }

                DrawStringSmall(s, pos + offset + Vector2.up * 1.5f - Vector2.right * 170, 1.3f, StringOffset.LEFT, c, 255);
            }
        }
        /// <summary>
        /// Right-column mirror of DrawSmallMessageHighlightFade. It shifts right for
        /// UnityManager.iphone5, uses DrawBoxGradientLeft and right-aligns the text 170 right of
        /// pos.
        /// </summary>
        public void DrawSmallMessageHighlightFadeRight(string s, Vector2 pos, bool highlight, bool fade)
        {
            Vector2 offset = Vector2.zero;

            if (UnityManager.iphone5)
                pos.x = pos.x + LARGE_STRING;

            Color c;

            if (highlight)
            {
                c = Color.Lerp(game.C_ui_hi1, game.C_ui_hi2, anim_state2);
                DrawBoxGradientLeft(c, pos + offset - Vector2.up * 29, 295, 1, 255);
                DrawBoxGradientLeft(c, pos + offset + Vector2.up * 29, 295, 1, 255);

                c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, 0.2f + anim_state2 * STRING_OFFSET);

                DrawBoxGradientLeft(c, pos + offset + Vector2.up * 0, 295, 28, 255);

                c = Color.Lerp(game.C_ui_hi1, game.C_ui_hi2, anim_state2);
                DrawStringSmall(s, pos + offset + Vector2.up * 2 + Vector2.right * 170, 1.3f, StringOffset.RIGHT, c, 255);
            }
            else
            {
                if (fade)
                {
                    c = game.C_ui_bg1;
                    DrawBoxGradientLeft(c, pos + offset - Vector2.up * 29, 290, 1, 255);
                    DrawBoxGradientLeft(c, pos + offset + Vector2.up * 29, 290, 1, 255);

                    c = game.C_ui_bg2;

                    DrawBoxGradientLeft(c, pos + offset + Vector2.up * 0, 290, 28, 255);

                    c = game.C_black;
                }
                else
                {
                    c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2 * 0.6f);
                    DrawBoxGradientLeft(c, pos + offset - Vector2.up * 29, 290, 1, 255);
                    DrawBoxGradientLeft(c, pos + offset + Vector2.up * 29, 290, 1, 255);

                    c = game.C_ui_o0;

                    DrawBoxGradientLeft(c, pos + offset + Vector2.up * 0, 290, 28, 192);

                    c = game.C_ui_o1;
                }

                DrawStringSmall(s, pos + offset + Vector2.up * 1.5f + Vector2.right * 170, 1.3f, StringOffset.RIGHT, c, 255);
            }
        }
        /// <summary>
        /// Same three looks as DrawSmallMessageHighlightFade, but shorter: border lines at ±22 and
        /// a fill of 21 instead of ±29 and 28.
        /// </summary>
        public void DrawMidMessageHighlightFade(string s, Vector2 pos, bool highlight, bool fade)
        {
            Vector2 offset = Vector2.zero;

            if (UnityManager.iphone5)
                pos.x = pos.x - LARGE_STRING;

            Color c;

            if (highlight)
            {
                c = Color.Lerp(game.C_ui_hi1, game.C_ui_hi2, anim_state2);
                DrawBoxGradientRight(c, pos + offset - Vector2.up * 22, 295, 1, 255);
                DrawBoxGradientRight(c, pos + offset + Vector2.up * 22, 295, 1, 255);

                c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, 0.2f + anim_state2 * STRING_OFFSET);

                DrawBoxGradientRight(c, pos + offset + Vector2.up * 0, 295, 21, 255);

                c = Color.Lerp(game.C_ui_hi1, game.C_ui_hi2, anim_state2);
                DrawStringSmall(s, pos + offset + Vector2.up * 2 - Vector2.right * 170, 1.3f, StringOffset.LEFT, c, 255);
            }
            else
            {
                if (fade)
                {
                    c = game.C_ui_bg1;
                    DrawBoxGradientRight(c, pos + offset - Vector2.up * 22, 290, 1, 255);
                    DrawBoxGradientRight(c, pos + offset + Vector2.up * 22, 290, 1, 255);

                    c = game.C_ui_bg2;

                    DrawBoxGradientRight(c, pos + offset + Vector2.up * 0, 290, 21, 255);

                    c = game.C_black;
                }
                else
                {
                    c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2 * 0.6f);
                    DrawBoxGradientRight(c, pos + offset - Vector2.up * 22, 290, 1, 255);
                    DrawBoxGradientRight(c, pos + offset + Vector2.up * 22, 290, 1, 255);

                    c = game.C_ui_o0;

                    DrawBoxGradientRight(c, pos + offset + Vector2.up * 0, 290, 21, 192);

                    c = game.C_ui_o1;
                }

                DrawStringSmall(s, pos + offset + Vector2.up * 1.5f - Vector2.right * 170, 1.3f, StringOffset.LEFT, c, 255);
            }
        }
        public void DrawMidMessageHighlightFadeRight(string s, Vector2 pos, bool highlight, bool fade)
        {
            Vector2 offset = Vector2.zero;

            if (UnityManager.iphone5)
                pos.x = pos.x + LARGE_STRING;

            Color c;

            if (highlight)
            {
                c = Color.Lerp(game.C_ui_hi1, game.C_ui_hi2, anim_state2);
                DrawBoxGradientLeft(c, pos + offset - Vector2.up * 22, 295, 1, 255);
                DrawBoxGradientLeft(c, pos + offset + Vector2.up * 22, 295, 1, 255);

                c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, 0.2f + anim_state2 * STRING_OFFSET);

                DrawBoxGradientLeft(c, pos + offset + Vector2.up * 0, 295, 21, 255);

                c = Color.Lerp(game.C_ui_hi1, game.C_ui_hi2, anim_state2);
                DrawStringSmall(s, pos + offset + Vector2.up * 2 + Vector2.right * 170, 1.3f, StringOffset.RIGHT, c, 255);
            }
            else
            {
                if (fade)
                {
                    c = game.C_ui_bg1;
                    DrawBoxGradientLeft(c, pos + offset - Vector2.up * 22, 290, 1, 255);
                    DrawBoxGradientLeft(c, pos + offset + Vector2.up * 22, 290, 1, 255);

                    c = game.C_ui_bg2;

                    DrawBoxGradientLeft(c, pos + offset + Vector2.up * 0, 290, 21, 255);

                    c = game.C_black;
                }
                else
                {
                    c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2 * 0.6f);
                    DrawBoxGradientLeft(c, pos + offset - Vector2.up * 22, 290, 1, 255);
                    DrawBoxGradientLeft(c, pos + offset + Vector2.up * 22, 290, 1, 255);

                    c = game.C_ui_o0;

                    DrawBoxGradientLeft(c, pos + offset + Vector2.up * 0, 290, 21, 192);

                    c = game.C_ui_o1;
                }

                DrawStringSmall(s, pos + offset + Vector2.up * 1.5f + Vector2.right * 170, 1.3f, StringOffset.RIGHT, c, 255);
            }
        }
        /// <summary>
        /// Toggle button. highlight gives the pulsing look, selected alone a dimmer lit look, and
        /// selected also stacks a 17x17 marker on the 15x15 one. After the shift, the marker sits
        /// at pos.x - 170 and the text starts at pos.x - 150.
        /// </summary>
        public void DrawToggleFade(string s, Vector2 pos, bool selected, bool highlight, bool fade)
        {
            Vector2 shift = Vector2.right * LARGE_STRING;

            if (UnityManager.iphone5)
                pos.x = pos.x - LARGE_STRING;

            Color c;

            float offset = 24;

            if (highlight || selected)
            {
                if (highlight)
                {
                    c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, 0.2f + anim_state2 * STRING_OFFSET);

                    DrawBoxGradientRight(c, pos + Vector2.up * 0, 295, offset - 1, 255);

                    c = Color.Lerp(game.C_ui_hi1, game.C_ui_hi2, anim_state2);
                    DrawBoxGradientRight(c, pos - Vector2.up * offset, 295, 1, 255);
                    DrawBoxGradientRight(c, pos + Vector2.up * offset, 295, 1, 255);
                }
                else
                {
                    c = Color.Lerp(game.C_ui_o0, game.C_ui_o1, 0.2f + anim_state2 * STRING_OFFSET);

                    DrawBoxGradientRight(c, pos + Vector2.up * 0, 295, offset - 1, 255);

                    c = Color.Lerp(game.C_ui_o2, game.C_ui_hi1, anim_state2);
                    DrawBoxGradientRight(c, pos - Vector2.up * offset, 295, 1, 255);
                    DrawBoxGradientRight(c, pos + Vector2.up * offset, 295, 1, 255);
                }

                // DrawQuadUI takes alpha as its own argument, so the element alpha is passed here
                // directly rather than folded into the color through CONVERT.
                game.DrawQuadUI(pos + shift - Vector2.right * 190, 15, 15, c, alpha * 0.75f, 21);
                if (selected)
                    game.DrawQuadUI(pos + shift - Vector2.right * 190, 17, 17, c, alpha, 22);

                DrawStringSmall(s, pos + shift + Vector2.up * 2 - Vector2.right * 170, 1.3f, StringOffset.LEFT, c, 255);
            }
            else
            {
                if (fade)
                {
                    c = game.C_ui_bg1;
                    DrawBoxGradientRight(c, pos - Vector2.up * offset, 290, 1, 255);
                    DrawBoxGradientRight(c, pos + Vector2.up * offset, 290, 1, 255);

                    c = game.C_ui_bg2;

                    DrawBoxGradientRight(c, pos + Vector2.up * 0, 290, offset - 1, 255);

                    c = game.C_black;
                }
                else
                {
                    c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2 * 0.6f);
                    DrawBoxGradientRight(c, pos - Vector2.up * offset, 290, 1, 255);
                    DrawBoxGradientRight(c, pos + Vector2.up * offset, 290, 1, 255);

                    c = game.C_ui_o0;

                    DrawBoxGradientRight(c, pos + Vector2.up * 0, 290, offset - 1, 128);

                    c = game.C_ui_o1;
                }

                game.DrawQuadUI(pos + shift - Vector2.right * 190, 15, 15, c, alpha * 0.75f, 21);

                DrawStringSmall(s, pos + shift + Vector2.up * 1.5f - Vector2.right * 170, 1.3f, StringOffset.LEFT, c, 255);
            }

        }
        /// <summary>
        /// Two-marker upgrade toggle with markers at pos.x - 150 and pos.x - 180. amount 1 fills
        /// the first marker, 2 or more fills both, and any amount above 0 gives the lit look even
        /// without highlight.
        /// </summary>
        public void DrawToggleFadeDouble(string s, Vector2 pos, int amount, bool highlight)
        {
            Vector2 shift = Vector2.right * 40;
            Color c;

            float offset = 24;

            if (highlight || amount > 0)
            {
                if (highlight)
                {
                    c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, 0.2f + anim_state2 * STRING_OFFSET);

                    DrawBoxGradientRight(c, pos + Vector2.up * 0, 275, offset - 1, 255);

                    c = Color.Lerp(game.C_ui_hi1, game.C_ui_hi2, anim_state2);
                    DrawBoxGradientRight(c, pos - Vector2.up * offset, 275, 1, 255);
                    DrawBoxGradientRight(c, pos + Vector2.up * offset, 275, 1, 255);
                }
                else
                {
                    c = Color.Lerp(game.C_ui_o0, game.C_ui_o1, 0.2f + anim_state2 * STRING_OFFSET);

                    DrawBoxGradientRight(c, pos + Vector2.up * 0, 275, offset - 1, 255);

                    c = Color.Lerp(game.C_ui_o2, game.C_ui_hi1, anim_state2);
                    DrawBoxGradientRight(c, pos - Vector2.up * offset, 275, 1, 255);
                    DrawBoxGradientRight(c, pos + Vector2.up * offset, 275, 1, 255);
                }

                game.DrawQuadUI(pos + shift - Vector2.right * 190, 15, 15, c, alpha * 0.75f, 21);
                game.DrawQuadUI(pos + shift - Vector2.right * 220, 15, 15, c, alpha * 0.75f, 21);

                if (amount > 1)
                    game.DrawQuadUI(pos + shift - Vector2.right * 220, 17, 17, c, alpha, 22);
                if (amount > 0)
                    game.DrawQuadUI(pos + shift - Vector2.right * 190, 17, 17, c, alpha, 22);

                DrawStringSmall(s, pos + shift + Vector2.up * 2 - Vector2.right * 170, 1.3f, StringOffset.LEFT, c, 255);
            }
            else
            {
                c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2 * 0.6f);
                DrawBoxGradientRight(c, pos - Vector2.up * offset, 270, 1, 255);
                DrawBoxGradientRight(c, pos + Vector2.up * offset, 270, 1, 255);

                c = game.C_ui_o0;

                DrawBoxGradientRight(c, pos + Vector2.up * 0, 270, offset - 1, 128);

                c = game.C_ui_o1;

                game.DrawQuadUI(pos + shift - Vector2.right * 190, 15, 15, c, alpha * 0.75f, 21);
                game.DrawQuadUI(pos + shift - Vector2.right * 220, 15, 15, c, alpha * 0.75f, 21);

                DrawStringSmall(s, pos + shift + Vector2.up * 1.5f - Vector2.right * 170, 1.3f, StringOffset.LEFT, c, 255);
            }

        }
        /// <summary>
        /// Right-column mirror with shift -40. Markers sit at pos.x + 150 and pos.x + 180, and the
        /// text is right-aligned from pos.x + 130.
        /// </summary>
        public void DrawToggleFadeDoubleRight(string s, Vector2 pos, int amount, bool highlight)
        {
            Vector2 shift = Vector2.right * -40;
            Color c;

            float offset = 24;

            if (highlight || amount > 0)
            {
                if (highlight)
                {
                    c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, 0.2f + anim_state2 * STRING_OFFSET);

                    DrawBoxGradientLeft(c, pos + Vector2.up * 0, 275, offset - 1, 255);

                    c = Color.Lerp(game.C_ui_hi1, game.C_ui_hi2, anim_state2);
                    DrawBoxGradientLeft(c, pos - Vector2.up * offset, 275, 1, 255);
                    DrawBoxGradientLeft(c, pos + Vector2.up * offset, 275, 1, 255);
                }
                else
                {
                    c = Color.Lerp(game.C_ui_o0, game.C_ui_o1, 0.2f + anim_state2 * STRING_OFFSET);

                    DrawBoxGradientLeft(c, pos + Vector2.up * 0, 275, offset - 1, 255);

                    c = Color.Lerp(game.C_ui_o2, game.C_ui_hi1, anim_state2);
                    DrawBoxGradientLeft(c, pos - Vector2.up * offset, 275, 1, 255);
                    DrawBoxGradientLeft(c, pos + Vector2.up * offset, 275, 1, 255);
                }

                game.DrawQuadUI(pos + shift + Vector2.right * 190, 15, 15, c, alpha * 0.75f, 21);
                game.DrawQuadUI(pos + shift + Vector2.right * 220, 15, 15, c, alpha * 0.75f, 21);

                if (amount > 1)
                    game.DrawQuadUI(pos + shift + Vector2.right * 220, 17, 17, c, alpha, 22);
                if (amount > 0)
                    game.DrawQuadUI(pos + shift + Vector2.right * 190, 17, 17, c, alpha, 22);

                DrawStringSmall(s, pos + shift + Vector2.up * 2 + Vector2.right * 170, 1.3f, StringOffset.RIGHT, c, 255);
            }
            else
            {
                c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2 * 0.6f);
                DrawBoxGradientLeft(c, pos - Vector2.up * offset, 270, 1, 255);
                DrawBoxGradientLeft(c, pos + Vector2.up * offset, 270, 1, 255);

                c = game.C_ui_o0;

                DrawBoxGradientLeft(c, pos + Vector2.up * 0, 270, offset - 1, 128);

                c = game.C_ui_o1;

                game.DrawQuadUI(pos + shift + Vector2.right * 190, 15, 15, c, alpha * 0.75f, 21);
                game.DrawQuadUI(pos + shift + Vector2.right * 220, 15, 15, c, alpha * 0.75f, 21);

                DrawStringSmall(s, pos + shift + Vector2.up * 1.5f + Vector2.right * 170, 1.3f, StringOffset.RIGHT, c, 255);
            }

        }
        /// <summary>
        /// Difficulty choice before a game: NORMAL at selection 0 and PRACTICE at 1, each with four
        /// description lines, and BACK at 10. The header reads WAVES in both modes; the
        /// descriptions switch on game.challenge.
        /// </summary>
        public void DrawDifficultySelect()
        {
            DrawMenuHeaderAndBackdrop("WAVES");

            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (-500 * anim_state3);

            Vector2 p = position - Vector2.right * 270 - Vector2.up * 200;

            DrawMinorLeftHeader(p + offset, "DIFFICULTY SELECT");

            p.y = p.y + 65;
            SelectAndDrawSmallMessageHighlightFade("NORMAL", p + offset * 1.2f, 0, false);

            Vector2 shift = offset * 0.5f - Vector2.right * 160;
            Color c = game.C_ui_fg0;

            if (game.challenge > -1)
            {
                p.y = p.y + 45;
                DrawStringSmall("FULL GAMEPLAY SPEED AND SCORING SYSTEM", p + shift, STRING_OFFSET, StringOffset.LEFT, c, 255);

                p.y = p.y + 26;
                DrawStringSmall("2 MINUTES OF INCREASING DIFFICULTY AND SPEED", p + shift, STRING_OFFSET, StringOffset.LEFT, c, 255);

                p.y = p.y + 26;
                DrawStringSmall("1 EXTRA LIFE (1UP AFTER 1 MINUTE)", p + shift, STRING_OFFSET, StringOffset.LEFT, c, 255);

                p.y = p.y + 26;
                DrawStringSmall("MULTIPLIERS APPEAR EVERY 15 SECONDS", p + shift, STRING_OFFSET, StringOffset.LEFT, c, 255);
            }
            else
            {
                p.y = p.y + 45;
                DrawStringSmall("FULL GAMEPLAY SPEED", p + shift, STRING_OFFSET, StringOffset.LEFT, c, 255);

                p.y = p.y + 26;
                DrawStringSmall("FULL SCORING SYSTEM", p + shift, STRING_OFFSET, StringOffset.LEFT, c, 255);

                p.y = p.y + 26;
                DrawStringSmall("2 EXTRA LIVES (1UP AT 500K, 1M, 2M, 4M, ETC)", p + shift, STRING_OFFSET, StringOffset.LEFT, c, 255);

                p.y = p.y + 26;
                DrawStringSmall("WAVES CONTINUE INFINITELY", p + shift, STRING_OFFSET, StringOffset.LEFT, c, 255);
            }

            p.y = p.y + 65;
            // PRACTICE is faded and not hit-tested in a challenge or when game.wave_num is 40 or
            // more. In the second case its description also turns to the background color.
            SelectAndDrawSmallMessageHighlightFade("PRACTICE", p + offset * 1.2f, 1, game.challenge > -1 || !(game.wave_num < 40));

            if (game.challenge > -1)
            {
                c = game.C_ui_bg2;
                DrawStringSmall("NO PRACTICE IN CHALLENGES", p + shift, STRING_OFFSET, StringOffset.LEFT, c, 255);
            }
            else
            {
                if (game.wave_num >= 40)
                    c = game.C_ui_bg2;

                p.y = p.y + 45;
                DrawStringSmall("REDUCED GAMEPLAY SPEED", p + shift, STRING_OFFSET, StringOffset.LEFT, c, 255);

                p.y = p.y + 26;
                DrawStringSmall("NO SCORING PRESSURE", p + shift, STRING_OFFSET, StringOffset.LEFT, c, 255);

                p.y = p.y + 26;
                DrawStringSmall("4 EXTRA LIVES (1UP EVERY OTHER WAVE)", p + shift, STRING_OFFSET, StringOffset.LEFT, c, 255);

                p.y = p.y + 26;
                DrawStringSmall("GAME ENDS AT WAVE 40", p + shift, STRING_OFFSET, StringOffset.LEFT, c, 255);
            }



            p.y = position.y + 275;
            SelectAndDrawSmallMessageHighlightFade("BACK", offset * 1.2f + p, 10, false);
        }
        /// <summary>
        /// Options overlay with three layouts. During gameplay it first lays a black panel at
        /// 240/255 over the game. pause_state (in gameplay) or sub_state (elsewhere) then selects
        /// the option list, the stick-adjust screen (7 or 4) or the button-adjust screen (8 or 5).
        /// </summary>
        public void DrawOptionsMenu()
        {
            if (game.game_state == GameState.GS_GAMEPLAY)
                DrawBox(game.C_black, position, 640, 312, 240);

            if ((game.game_state == GameState.GS_GAMEPLAY && game.pause_state != 7 && game.pause_state != 8) ||
                    (game.game_state != GameState.GS_GAMEPLAY && (game.sub_state != 4 && game.sub_state != 5)))
            {
                DrawMenuHeaderAndBackdrop("OPTIONS");

                anim_state3 = (1 - alpha) * (1 - alpha);
                Vector2 offset = Vector2.right * (-500 * anim_state3);

                Vector2 p = position - Vector2.right * 270 - Vector2.up * 210;

                // Option ids do not follow screen order. The left column is 0, 1, 15, 2, 3, 8, 11
                // and the right column 12, 14, 16, 5, 7, 9, 4, with BACK at 10 and CREDITS at 6.
                // These are the numbers carried by menu_selection2 and mouse_menu_selection.
                SelectAndDrawMidMessageHighlightFade2("SOUND FX - " + (!game.option_sfx ? "OFF" : "ON"), p + offset, 0, false);

                SelectAndDrawMidMessageHighlightFade2Right("UI TEXTURES - " + game.GetUITextures(), p + Vector2.right * 540 - offset, 12, false);

                p.y = p.y + 55;

                // option_music 0 shows OFF, 1 shows the first track name, and any other value
                // shows the second.
                string s = game.option_music == 0 ? "OFF" : (game.option_music == 1 ? "ENTROPIC" : "DOPPLER");
                SelectAndDrawMidMessageHighlightFade2("MUSIC - " + s, p + offset, 1, false);

                SelectAndDrawMidMessageHighlightFade2Right("GAME TEXTURES - " + game.GetGameTextures(), p + Vector2.right * 540 - offset, 14, false);

                p.y = p.y + 55;
                SelectAndDrawMidMessageHighlightFade2("AUTO FIRE - " + (!game.option_autofire ? "OFF" : "ON"), p + offset, 15, false);
                SelectAndDrawMidMessageHighlightFade2Right("PARTICLES - " + game.GetParticles(), p + Vector2.right * 540 - offset, 16, false);

                p.y = p.y + 90;
                SelectAndDrawSmallMessageHighlightFade2("STICK POSITION - " + game.GetControlTypeName(), p + offset, 2, false);
                SelectAndDrawSmallMessageHighlightFade2Right(!game.input.flip_controls ? "LEFT/RIGHT - MOVE/FIRE" : "LEFT/RIGHT - FIRE/MOVE", p + Vector2.right * 540 - offset, 5, false);

                p.y = p.y + 70;
                SelectAndDrawSmallMessageHighlightFade2("LEFT SENSITIVITY - " + game.GetLeftSensitivityName(), p + offset, 3, false);
                SelectAndDrawSmallMessageHighlightFade2Right("RIGHT SENSITIVITY - " + game.GetRightSensitivityName(), p + Vector2.right * 540 - offset, 7, false);

                p.y = p.y + 70;
                // The two buffer options are faded and not hit-tested unless
                // game.input.dynamic_controls is set, and ADJUST STICKS is faded when it is set.
                // So exactly one of the two groups is live.
                SelectAndDrawSmallMessageHighlightFade2("LEFT BUFFER - " + game.GetLeftBufferName(), p + offset, 8, !game.input.dynamic_controls);
                SelectAndDrawSmallMessageHighlightFade2Right("RIGHT BUFFER - " + game.GetRightBufferName(), p + Vector2.right * 540 - offset, 9, !game.input.dynamic_controls);

                p.y = p.y + 70;
                SelectAndDrawSmallMessageHighlightFade2("ADJUST BUTTON", p + offset, 11, false);
                SelectAndDrawSmallMessageHighlightFade2Right("ADJUST STICKS", p + Vector2.right * 540 - offset, 4, game.input.dynamic_controls);


                p.y = position.y + 275;
                SelectAndDrawSmallMessageHighlightFade2("BACK", p + offset, 10, false);

                p.x = position.x + 270;
                // CREDITS (selection 6) is offered only outside gameplay.
                if (game.game_state != GameState.GS_GAMEPLAY)
                    SelectAndDrawSmallMessageHighlightFade2Right("CREDITS", p - offset, 6, false);
            }
            else if ((game.game_state == GameState.GS_GAMEPLAY && game.pause_state == 7) ||
                    (game.game_state != GameState.GS_GAMEPLAY && game.sub_state == 4))
            {

                // Stick-adjust screen: DONE at selection 0, both sticks drawn at their current
                // centers, then the button via game.DrawButton(true).
                DrawMenuHeaderAndBackdrop("ADJUST STICK POSITIONS");

                Vector2 p = position - Vector2.right * 270 - Vector2.up * 220;

                SelectAndDrawSmallMessageHighlightFade2("DONE", p, 0, false);

                game.DrawStick(game.input.left_stick_center, Vector2.zero, false, false);
                game.DrawStick(game.input.right_stick_center, Vector2.zero, false, false);

                game.DrawButton(true);
            }
            else
            {
                DrawMenuHeaderAndBackdrop("ADJUST BUTTON POSITION");

                Vector2 p = position - Vector2.right * 270 - Vector2.up * 220;

                SelectAndDrawSmallMessageHighlightFade2("DONE", p, 0, false);
                // On the button-adjust screen the sticks are drawn as well, but only when
                // dynamic_controls is off.
                if (!game.input.dynamic_controls)
                {
                    game.DrawStick(game.input.left_stick_center, Vector2.zero, false, true);
                    game.DrawStick(game.input.right_stick_center, Vector2.zero, false, true);
                }

                game.DrawButton(false);
            }
        }
        /// <summary>
        /// Hint-sized button. When highlighted its fill is at 255 alpha with brighter colors;
        /// otherwise it is at 192. The border lines sit at ±hint_size. It shifts left by
        /// LARGE_STRING when UnityManager.iphone5 is set, and DrawButtonHintRight is its mirror.
        /// </summary>
        public void DrawButtonHintLeft(string s, Vector2 pos, bool highlight)
        {
            if (UnityManager.iphone5)
                pos.x = pos.x - LARGE_STRING;

            Color c;

            c = game.C_ui_o1;
            DrawBoxGradientRight(c, pos - Vector2.up * hint_size, 290, 1, 255);
            DrawBoxGradientRight(c, pos + Vector2.up * hint_size, 290, 1, 255);

            c = !highlight ? game.C_ui_o0 : game.C_ui_o2;
            DrawBoxGradientRight(c, pos + Vector2.up * 0, 290, hint_size - 1, !highlight ? 192 : 255);

            c = !highlight ? game.C_ui_o1 : game.C_ui_hi1;
            DrawStringSmall(s, pos + Vector2.up * 1 - Vector2.right * 140, STRING_OFFSET, StringOffset.LEFT, c, 255);
        }
        public void DrawButtonHintRight(string s, Vector2 pos, bool highlight)
        {
            if (UnityManager.iphone5)
                pos.x = pos.x + LARGE_STRING;

            Color c;

            c = game.C_ui_o1;
            DrawBoxGradientLeft(c, pos - Vector2.up * hint_size, 290, 1, 255);
            DrawBoxGradientLeft(c, pos + Vector2.up * hint_size, 290, 1, 255);

            c = !highlight ? game.C_ui_o0 : game.C_ui_o2;
            DrawBoxGradientLeft(c, pos + Vector2.up * 0, 290, hint_size - 1, !highlight ? 192 : 255);

            c = !highlight ? game.C_ui_o1 : game.C_ui_hi1;
            DrawStringSmall(s, pos + Vector2.up * 1 + Vector2.right * 140, STRING_OFFSET, StringOffset.RIGHT, c, 255);
        }
        /// <summary>
        /// Shared menu frame. It draws the backdrop, a white header bar 280 above position with
        /// 1-unit rules at ±23, a pulsing glow quad, and the title. The title slides by 0.8 of -500
        /// * anim_state3. It writes anim_state3 itself, so callers that read the field afterwards
        /// get the current value.
        /// </summary>
        public void DrawMenuHeaderAndBackdrop(string title)
        {
            DrawMenuBackdrop();
            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (-500 * anim_state3);

            Color c = game.C_white5;
            DrawBox(c, position - Vector2.up * 280, 640, 22, 255);

            c = game.C_ui_o1;
            DrawBox(c, position - Vector2.up * 280 + Vector2.up * 23, 640, 1, 255);
            DrawBox(c, position - Vector2.up * 280 - Vector2.up * 23, 640, 1, 255);

            c = game.C_white6;
            game.DrawQuadUI(position - Vector2.up * 280, 640, UPGRADE_OFFSET, c, alpha * (0.15f + 0.2f * anim_state2), 29);

            c = game.C_black;
            DrawStringLarge(title, position - Vector2.up * 278 + offset * STRING_OFFSET, 1, StringOffset.CENTER, c, 255);
        }
        /// <summary>
        /// Variant of DrawMenuHeaderAndBackdrop for the controls screen. Instead of the gradient
        /// backdrop it draws a black panel of half-height 311 at 240/255 and pulsing edge lines at
        /// ±312.
        /// </summary>
        public void DrawHeaderAndBlackBackdrop(string title)
        {
            Color c = game.C_black;
            DrawBox(c, RGame.SCREEN_CENTER, 640, 311, 240);

            c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2);
            DrawBox(c, RGame.SCREEN_CENTER - Vector2.up * 312, 640, 1, 255);
            DrawBox(c, RGame.SCREEN_CENTER + Vector2.up * 312, 640, 1, 255);

            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (-500 * anim_state3);

            c = game.C_white5;
            DrawBox(c, position - Vector2.up * 280, 640, 22, 255);

            c = game.C_ui_o1;
            DrawBox(c, position - Vector2.up * 280 + Vector2.up * 23, 640, 1, 255);
            DrawBox(c, position - Vector2.up * 280 - Vector2.up * 23, 640, 1, 255);

            c = game.C_white6;
            game.DrawQuadUI(position - Vector2.up * 280, 640, UPGRADE_OFFSET, c, alpha * (0.15f + 0.2f * anim_state2), 29);

            c = game.C_black;
            DrawStringLarge(title, position - Vector2.up * 278 + offset * STRING_OFFSET, 1, StringOffset.CENTER, c, 255);
        }
        /// <summary>
        /// Title-screen menu column 270 left of position. sub_state 5 shows an exit prompt (EXIT
        /// 10, CANCEL 0), sub_state 3 a rating prompt (0 and 1), and any other value the five main
        /// items 0-4. Each item moves down by adding 70 to offset.y, so offset carries both the
        /// slide and the row step.
        /// </summary>
        public void DrawMainMenu()
        {
            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (-500 * anim_state3);

            Vector2 p = position + Vector2.right * -270 - Vector2.up * 50;
            if (game.sub_state == 5)
            {
                DrawStringSmall("EXIT THE GAME?", offset + p, 1, StringOffset.CENTER, game.C_ui_fg0, 255);
                offset.y = offset.y + 70;
                SelectAndDrawSmallMessageHighlightFade("EXIT", p + offset, 10, false);
                offset.y = offset.y + 70;
                SelectAndDrawSmallMessageHighlightFade("CANCEL", p + offset, 0, false);
            }
            else if (game.sub_state == 3)
            {
                DrawStringSmall("RATE BALLISTIC SE?", offset + p, 1, StringOffset.CENTER, game.C_ui_fg0, 255);
                offset.y = offset.y + 70;
                SelectAndDrawSmallMessageHighlightFade("RATE IT!", p + offset, 0, false);
                offset.y = offset.y + 70;
                // The decline label reads NO THANKS only when rate_the_game_time equals 60 * 60 =
                // 3600; any other value shows NOT NOW.
                SelectAndDrawSmallMessageHighlightFade(game.rate_the_game_time != 60 * 60 ? "NOT NOW" : "NO THANKS", p + offset, 1, false);
            }
            else
            {
                SelectAndDrawSmallMessageHighlightFade("PLAY WAVES", p + offset, 0, false);
                offset.y = offset.y + 70;
                SelectAndDrawSmallMessageHighlightFade("PLAY CHALLENGES", p + offset, 1, false);
                offset.y = offset.y + 70;
                SelectAndDrawSmallMessageHighlightFade("ACHIEVEMENTS", p + offset, 2, false);
                offset.y = offset.y + 70;
                SelectAndDrawSmallMessageHighlightFade("OPTIONS", p + offset, 3, false);
                offset.y = offset.y + 70;
                SelectAndDrawSmallMessageHighlightFade("MORE GAMES", p + offset, 4, false);
                // A NEW! tag is drawn beside MORE GAMES while game.more_games_new is set. It uses
                // the offset already advanced to that row.
                if (game.more_games_new)
                {
                    Color c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2);

                    DrawStringSmall("NEW!", offset + p + Vector2.right * 60 - Vector2.up * 8, STRING_OFFSET, StringOffset.CENTER, c, 255);
                }
            }


        }
        /// <summary>
        /// Fixed-width label and value pair. The label is right-aligned ending 6 left of pos at
        /// scale 0.65, and the value starts 4 right of pos.
        /// </summary>
        public void DrawSmallStats(string s1, string s2, Vector2 pos, float width)
        {
            Color c = game.C_ui_bg1;
            DrawBoxGradientLeft(c, pos - Vector2.right * width + Vector2.up * 13, width, 1, 255);
            DrawBoxGradientLeft(c, pos - Vector2.right * width - Vector2.up * 13, width, 1, 255);
            DrawBox(c, pos + Vector2.right * width, width, 14, 255);

            c = game.C_ui_bg3;
            DrawStringSmall(s1, pos - Vector2.right * 6 + Vector2.up, 0.65f, StringOffset.RIGHT, c, 255);
            c = game.C_ui_bg4;
            DrawStringSmall(s2, pos + Vector2.right * 4 + Vector2.up, STRING_OFFSET, StringOffset.LEFT, c, 255);
        }
        /// <summary>
        /// Interlude panel. It draws a TURBO SETTINGS bar, player and enemy speed lines, and a
        /// closing bar that reads NEW ENHANCEMENTS! when game.new_upgrades is set and RECONFIGURE!
        /// otherwise. The speed lines slide in from the side opposite the title text.
        /// </summary>
        public void DrawInterludeSpeed()
        {
            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (-500 * anim_state3);

            Color c = game.C_ui_o2;
            DrawBox(c, position - Vector2.up * 45, 640, 22, 255);

            c = game.C_ui_o1;
            DrawBox(c, position - Vector2.up * 45 + Vector2.up * 23, 640, 1, 255);
            DrawBox(c, position - Vector2.up * 45 - Vector2.up * 23, 640, 1, 255);

            c = game.C_black;
            DrawStringLarge("TURBO SETTINGS", position - Vector2.up * 43 + offset - Vector2.right * 400, 1, StringOffset.LEFT, c, 255);

            c = game.C_ui_bg1;
            DrawBoxGradientLeft(c, position + Vector2.up * 17 - Vector2.right * 10 - offset, 300, 1, 255);
            DrawBoxGradientLeft(c, position - Vector2.up * 17 - Vector2.right * 10 - offset, 300, 1, 255);

            DrawBox(c, position + Vector2.up * 0 + Vector2.right * 490 - offset, 200, 18, 255);

            c = Color.Lerp(game.C_ui_fg1, game.C_ui_hi2, anim_state4);

            DrawStringSmall("PLAYER SPEED", position + Vector2.up + Vector2.right * 280 - offset, 1, StringOffset.RIGHT, c, 255);

            // Each percentage blends two values with game.WeightedAverage, weighted by
            // anim_state5, which Update counts from 0 to 1 after the fade-in. The result is
            // multiplied by 100 and given 0.01 before formatting, so a blend of 1.25 reaches
            // FloatToString1Decimal as 125.01. The labels flash via anim_state4 when the count
            // completes.
            string s = game.FloatToString1Decimal(game.WeightedAverage(game.old_d_player, game.d_player_move_display, anim_state5) * 100 + 0.01f) + "%";

            DrawStringSmall(s, position + Vector2.up + Vector2.right * 300 - offset, 1, StringOffset.LEFT, c, 255);


            c = game.C_ui_bg1;
            DrawBoxGradientLeft(c, position + Vector2.up * 40 + Vector2.up * 17 - Vector2.right * 10 - offset, 300, 1, 255);
            DrawBoxGradientLeft(c, position + Vector2.up * 40 - Vector2.up * 17 - Vector2.right * 10 - offset, 300, 1, 255);

            DrawBox(c, position + Vector2.up * 40 + Vector2.right * 490 - offset, 200, 18, 255);

            c = Color.Lerp(game.C_ui_fg1, game.C_ui_hi2, anim_state4);

            DrawStringSmall("ENEMY SPEED", position + Vector2.right * 280 - offset + Vector2.up * 41, 1, StringOffset.RIGHT, c, 255);

            s = game.FloatToString1Decimal(game.WeightedAverage(game.old_d_enemy, game.d_enemy_move_display, anim_state5) * 100 + 0.01f) + "%";

            DrawStringSmall(s, position + Vector2.right * 300 - offset + Vector2.up * 41, 1, StringOffset.LEFT, c, 255);


            c = game.C_ui_o2;
            DrawBox(c, position + Vector2.up * 85, 640, 22, 255);

            c = game.C_ui_o1;
            DrawBox(c, position + Vector2.up * 85 + Vector2.up * 23, 640, 1, 255);
            DrawBox(c, position + Vector2.up * 85 - Vector2.up * 23, 640, 1, 255);

            if (game.new_upgrades)
                s = "NEW ENHANCEMENTS!";
            else
                s = "RECONFIGURE!";

            c = game.C_black;
            DrawStringLarge(s, position + Vector2.up * 87 + offset - Vector2.right * 400, 1, StringOffset.LEFT, c, 255);

        }
        /// <summary>
        /// Pause and end-of-game overlay. It draws a black band with a title, a two-button column,
        /// OPTIONS on the right and, in challenges, RESTART CHALLENGE, plus a tips panel below.
        /// game.pause_menu chooses between the pause wording and the end-of-game wording.
        /// </summary>
        public void DrawPauseMenu()
        {
            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (-500 * anim_state3);

            bool top = game.pause_menu;

            Color c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2);

            DrawBox(c, RGame.SCREEN_CENTER - Vector2.up * 102, 640, 1, 255);
            DrawBox(c, RGame.SCREEN_CENTER + Vector2.up * 102, 640, 1, 255);

            c = game.C_black;
            DrawBox(c, RGame.SCREEN_CENTER, 640, 101, 240);

            c = game.C_white5;
            DrawBox(c, position - Vector2.up * 75, 640, 22, 255);

            c = game.C_ui_o1;
            DrawBox(c, position - Vector2.up * 75 + Vector2.up * 23, 640, 1, 255);
            DrawBox(c, position - Vector2.up * 75 - Vector2.up * 23, 640, 1, 255);

            c = game.C_black;
            // The title reads PAUSED when pause_menu is set, otherwise COMPLETE if game.finished,
            // else GAME OVER.
            DrawStringLarge(top ? "PAUSED" : (!game.finished ? "GAME OVER" : "COMPLETE"), position - Vector2.up * 73 + offset * 2 + Vector2.right * 450, 1, StringOffset.RIGHT, c, 255);

            Vector2 shift = Vector2.up * 16;
            string s;
            // The confirmation layout (YES 0, NO 1) is used when pause_state is 3, or when it is 4
            // with pause_menu set. pause_state 4 without pause_menu falls through to the normal
            // buttons. END GAME? appears only in the pause case.
            if (game.pause_state >= 3 && game.pause_state <= 4 && (top || (!top && game.pause_state != 4)))
            {
                if (top)
                {
                    c = game.C_ui_fg0;
                    DrawStringSmall("END GAME?", position - Vector2.up * 55 - Vector2.right * 270 + offset * STRING_OFFSET + shift, STRING_OFFSET, StringOffset.CENTER, c, 255);

                }
                SelectAndDrawSmallMessageHighlightFade("YES", position - Vector2.up * 15 - Vector2.right * 270 + offset + shift, 0, false);
                SelectAndDrawSmallMessageHighlightFade("NO", position + Vector2.up * 50 - Vector2.right * 270 + offset + shift, 1, false);
            }
            else
            {
                c = game.C_ui_fg0;
                DrawStringSmall(game.challenge >= 0 ? game.GetChallengeName(game.challenge) : "WAVES", position - Vector2.up * 55 - Vector2.right * 270 + offset * STRING_OFFSET + shift, STRING_OFFSET, StringOffset.CENTER, c, 255);
                // The first button reads RESUME GAME when paused. Otherwise it reads RESTART, and
                // outside challenges it adds the wave from game.GetClosestWaveRestart for the
                // current wave.
                if (top)
                    s = "RESUME GAME";
                else
                    s = game.challenge >= 0 ? "RESTART" : "RESTART - WAVE " + game.GetClosestWaveRestart(game.wave_num);

                SelectAndDrawSmallMessageHighlightFade(s, position - Vector2.up * 15 - Vector2.right * 270 + offset + shift, 0, false);
                SelectAndDrawSmallMessageHighlightFade("BACK TO MENU", position + Vector2.up * 50 - Vector2.right * 270 + offset + shift, 1, false);

                SelectAndDrawSmallMessageHighlightFadeRight("OPTIONS", position - Vector2.up * 15 + Vector2.right * 270 - offset + shift, 4, false);
                if (game.challenge > -1 && game.pause_menu)
                    SelectAndDrawSmallMessageHighlightFadeRight("RESTART CHALLENGE", position + Vector2.up * 50 + Vector2.right * 270 - offset + shift, 3, false);
            }
            // The tips panel reverses the slide so it enters from the other side: offset.x becomes
            // +500 * anim_state3.
            offset.x = 500 * anim_state3;
            Vector2 p = RGame.SCREEN_CENTER + Vector2.up * 193;

            c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2);
            DrawBox(c, p - Vector2.up * 52, 640, 1, 255);
            DrawBox(c, p + Vector2.up * 52, 640, 1, 255);

            c = game.C_black;
            DrawBox(c, p, 640, 51, 240);

            p.y = p.y - 35;

            p.x = p.x + 300;
            SelectAndDrawHintHighlightFadeRight("CYCLE TIPS", p + offset, 2, false);

            p.x = position.x - 300;
            c = game.C_ui_bg1;
            DrawBoxGradientRight(c, p + offset, 350, 14, 255);

            c = game.C_ui_fg1;
            // pause_tips_index selects the header and both tip lines. CYCLE TIPS is selection 2 on
            // menu_selection.
            DrawStringSmall(game.pause_tips_header[game.pause_tips_index], p - Vector2.right * 100 + Vector2.up - offset, 1, StringOffset.LEFT, c, 255);

            c = game.C_ui_fg0;

            p.x = position.x;
            p.y = p.y + 35;
            DrawStringSmall(game.GetPauseTips1(game.pause_tips_index), p + offset + Vector2.up, STRING_OFFSET, StringOffset.CENTER, c, 255);
            p.y = p.y + 30;
            DrawStringSmall(game.GetPauseTips2(game.pause_tips_index), p + offset + Vector2.up, STRING_OFFSET, StringOffset.CENTER, c, 255);


        }
        /// <summary>
        /// Developer credit block that slides in from 800 to the right, 35 further when
        /// UnityManager.iphone5 is set. A small caption sits 30 above position and a bordered bar
        /// sits just above position.
        /// </summary>
        public void DrawRalvelia()
        {


            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (800 * anim_state3);

            if (UnityManager.iphone5)
                offset.x = offset.x + 35;

            offset.y = offset.y - 30;
            Color c;
            c = game.C_ui_bg2;
            DrawStringSmall("DEVELOPED BY", position + offset * 1.2f + Vector2.right * 410 + Vector2.up, STRING_OFFSET, StringOffset.RIGHT, c, 255);

            offset.y = offset.y + 28;

            c = game.C_ui_bg3;
            DrawBoxGradientLeft(c, position + offset - Vector2.up * 21 + Vector2.right * 140, 400, 1, 255);
            DrawBoxGradientLeft(c, position + offset + Vector2.up * 21 + Vector2.right * 140, 400, 1, 255);

            c = game.C_ui_bg1;
            DrawBoxGradientLeft(c, position + offset + Vector2.right * 140, 400, LARGE_STRING, 255);

            c = Color.Lerp(game.C_ui_bg4, game.C_ui_fg1, anim_state2 * 0.3f);
            DrawStringLarge("RALVELIA", position + Vector2.right * 410 + offset + Vector2.up * 2, STRING_OFFSET, StringOffset.RIGHT, c, 255);


        }
        /// <summary>
        /// Full-screen menu backdrop: gradient bands at ±211, pulsing edge lines at ±312, and two
        /// pairs of accent lines that slide by 1280 * anim_state5. The ±310 pair moves with
        /// anim_state5 and the ±314 pair against it. Types whose Update never touches anim_state5,
        /// such as ACHIEVEMENT_MENU and MORE_GAMES_MENU, keep it at 0, so their lines stay
        /// centered.
        /// </summary>
        public void DrawMenuBackdrop()
        {
            Color c = game.C_ui_bg1;
            DrawBoxGradientUp(c, RGame.SCREEN_CENTER - Vector2.up * 211, 640, 100, 255);
            DrawBoxGradientDown(c, RGame.SCREEN_CENTER + Vector2.up * 211, 640, 100, 255);

            c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2);
            DrawBox(c, RGame.SCREEN_CENTER - Vector2.up * 312, 640, 1, 255);
            DrawBox(c, RGame.SCREEN_CENTER + Vector2.up * 312, 640, 1, 255);

            c = game.C_ui_o1;


            DrawBoxGradientLeftRight(c, RGame.SCREEN_CENTER - Vector2.up * 310 + Vector2.right * 1280 * anim_state5, 640, 1, 255);
            DrawBoxGradientLeftRight(c, RGame.SCREEN_CENTER + Vector2.up * 310 + Vector2.right * 1280 * anim_state5, 640, 1, 255);

            c = game.C_ui_o1;
            DrawBoxGradientLeftRight(c, RGame.SCREEN_CENTER - Vector2.up * 314 - Vector2.right * 1280 * anim_state5, 640, 1, 255);
            DrawBoxGradientLeftRight(c, RGame.SCREEN_CENTER + Vector2.up * 314 - Vector2.right * 1280 * anim_state5, 640, 1, 255);


        }
        /// <summary>
        /// Title banner for the FIREBALL type. It draws the menu backdrop and a white bar 168 above
        /// position. A sprite is drawn twice, a pulsing tint with last argument 25 and a black copy
        /// with 24, with a glow quad between them. A caption goes below and a version line above.
        /// </summary>
        public void DrawBallistic()
        {
            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (-800 * anim_state3);

            DrawMenuBackdrop();

            Color c;


            Vector2 p = position - Vector2.up * 168;

            c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2);
            DrawBox(c, p - Vector2.up * 41, 640, 1, 255);
            DrawBox(c, p + Vector2.up * 41, 640, 1, 255);

            c = game.C_white5;
            DrawBox(c, p + Vector2.up * 0, 640, 40, 255);

            c = Color.Lerp(game.C_ui_bg0, game.C_ui_bg1, anim_state2);
            c.a = alpha;
            game.DrawSpriteUI(p + offset + Vector2.right * 250, 0.7f, 0.7f, c, alpha, 25);

            c = game.C_white6;
            game.DrawQuadUI(p, 640, 65, c, alpha * (0.25f + 0.25f * anim_state2), 29);

            c = game.C_black;
            c.a = alpha;
            game.DrawSpriteUI(p + offset + Vector2.right * 250, 0.7f, 0.7f, c, alpha, 24);

            c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2);
            // The caption's offset is rebuilt as +600 * anim_state3, so it slides in from the
            // right while the sprite comes from the left at -800.
            offset.x = 600 * anim_state3;
            DrawStringSmall("SPECIAL EDITION", p + offset + Vector2.up * 58 + Vector2.right * 330, 1, StringOffset.CENTER, c, 255);

            c = game.C_ui_bg2;
            DrawStringSmall("VERSION 1.0", p - offset - Vector2.up * 55 - Vector2.right * 422, STRING_OFFSET, StringOffset.LEFT, c, 255);





        }
        /// <summary>
        /// Text banner in the C_s colors. Only the text slides, from -800 * anim_state3; the bars
        /// stay fixed.
        /// </summary>
        public void DrawJustText2()
        {
            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (-800 * anim_state3);

            Color c = game.C_s0;

            DrawBox(c, position - Vector2.up * 18, 640, 1, 255);
            DrawBox(c, position + Vector2.up * 18, 640, 1, 255);

            c = game.C_black;
            DrawBox(c, position + Vector2.up * 0, 640, 17, 255);
            c = Color.Lerp(game.C_s0, game.C_s1, 0.5f + anim_state2 * 0.3f);
            DrawBoxGradientLeftRight(c, position + Vector2.up * 0, 740, 18, 255);
            c = Color.Lerp(game.C_s2, game.C_s3, anim_state2);
            DrawStringSmall(display_string, position + offset + Vector2.up * 1, 1, StringOffset.CENTER, c, 255);
        }
        public void DrawJustText()
        {
            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (-800 * anim_state3);

            Color c = game.C_ui_o0;

            DrawBox(c, position - Vector2.up * 18, 640, 1, 255);
            DrawBox(c, position + Vector2.up * 18, 640, 1, 255);

            c = game.C_black;
            DrawBox(c, position + Vector2.up * 0, 640, 17, 255);
            c = Color.Lerp(game.C_ui_o0, game.C_ui_o1, 0.5f + anim_state2 * 0.3f);
            DrawBoxGradientLeftRight(c, position + Vector2.up * 0, 740, 18, 255);
            c = Color.Lerp(game.C_ui_o2, game.C_ui_hi2, anim_state2);
            DrawStringSmall(display_string, position + offset + Vector2.up * 1, 1, StringOffset.CENTER, c, 255);
            if (display_string2 != string.Empty)
            {
                c = game.C_ui_o0;
                DrawStringSmall(display_string2, position + offset - Vector2.up * 33, STRING_OFFSET, StringOffset.CENTER, c, 255);
            }
        }
        /// <summary>
        /// Quieter banner in background colors. Its text slides in from the right by +600 *
        /// anim_state3.
        /// </summary>
        public void DrawJustTextMinor()
        {
            anim_state3 = (1 - alpha) * (1 - alpha);
            Vector2 offset = Vector2.right * (600 * anim_state3);

            Color c = game.C_ui_bg2;

            DrawBox(c, position - Vector2.up * 17, 640, 1, 255);
            DrawBox(c, position + Vector2.up * 17, 640, 1, 255);

            c = game.C_ui_bg1;
            DrawBoxGradientLeftRight(c, position + Vector2.up * 0, 640, 16, 255);
            c = game.C_ui_bg4;
            DrawStringSmall(display_string, position + offset + Vector2.up * 1, STRING_OFFSET, StringOffset.CENTER, c, 255);
            if (display_string2 != string.Empty)
            {
                c = game.C_ui_bg3;
                DrawStringSmall(display_string2, position + offset - Vector2.up * 33, STRING_OFFSET, StringOffset.CENTER, c, 255);
            }
        }
        /// <summary>
        /// Credits backdrop. The credit lines are drawn by CREDIT and CREDIT_TITLE elements.
        /// </summary>
        public void DrawCreditBG()
        {
            DrawMenuHeaderAndBackdrop("CREDITS");
        }
        /// <summary>
        /// Draws a credit line as pulsing text. Its delayed appearance and scrolling come from
        /// Update.
        /// </summary>
        public void DrawCredit()
        {
            Color c = Color.Lerp(game.C_ui_fg1, game.C_ui_fg2, anim_state2);
            DrawStringSmall(display_string, position + Vector2.up, 1, StringOffset.CENTER, c, 255);
        }
        /// <summary>
        /// Section heading for the credits, with thin rules at ±19 and a pulsing band behind the
        /// text.
        /// </summary>
        public void DrawCreditTitle()
        {
            Color c = game.C_ui_o0;

            DrawBox(c, position - Vector2.up * 19, 640, 1, 255);
            DrawBox(c, position + Vector2.up * 19, 640, 1, 255);

            c = Color.Lerp(game.C_ui_o1, game.C_ui_o2, anim_state2 * 0.3f);
            DrawBoxGradientLeftRight(c, position + Vector2.up * 0, 640, 18, 255);
            c = Color.Lerp(game.C_ui_o2, game.C_ui_hi2, anim_state2);
            DrawStringSmall(display_string, position + Vector2.up, 1, StringOffset.CENTER, c, 255);
        }
        /// <summary>
        /// Large text with a shadow. The shadow is drawn first in c2, 2 units further along both
        /// axes, then the text in c1 over it. Both colors get alpha * alpha_mod / 255, and pos.y
        /// grows by 1.6 * scale.
        /// </summary>
        public void DrawStringLargeShadow(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2, float alpha_mod)
        {
            pos.y = pos.y + STRING_OFFSET * scale * 2;

            c1.a = alpha * alpha_mod * CONVERT;
            c2.a = alpha * alpha_mod * CONVERT;

            switch (so)
            {
                case StringOffset.CENTER:
                    game.DrawStringAlignCenter(s, pos + Vector2.one * 2, LARGE_STRING * scale, c2);
                    game.DrawStringAlignCenter(s, pos, LARGE_STRING * scale, c1);
                    break;
                case StringOffset.RIGHT:
                    game.DrawStringAlignRight(s, pos + Vector2.one * 2, LARGE_STRING * scale, c2);
                    game.DrawStringAlignRight(s, pos, LARGE_STRING * scale, c1);
                    break;
                case StringOffset.LEFT:
                    game.DrawStringAlignLeft(s, pos + Vector2.one * 2, LARGE_STRING * scale, c2);
                    game.DrawStringAlignLeft(s, pos, LARGE_STRING * scale, c1);
                    break;
            }
        }
        /// <summary>
        /// Large text at LARGE_STRING * scale: scale 1 gives size 20 and a pos.y nudge of 1.6,
        /// scale 0.8 gives 16 and 1.28. The color's own alpha is replaced by alpha * alpha_mod /
        /// 255, so fading the element fades every string.
        /// </summary>
        public void DrawStringLarge(string s, Vector2 pos, float scale, StringOffset so, Color c1, float alpha_mod)
        {
            pos.y = pos.y + STRING_OFFSET * scale * 2;

            c1.a = alpha * alpha_mod * CONVERT;

            switch (so)
            {
                case StringOffset.CENTER:
                    game.DrawStringAlignCenter(s, pos, LARGE_STRING * scale, c1);
                    break;
                case StringOffset.RIGHT:
                    game.DrawStringAlignRight(s, pos, LARGE_STRING * scale, c1);
                    break;
                case StringOffset.LEFT:
                    game.DrawStringAlignLeft(s, pos, LARGE_STRING * scale, c1);
                    break;
            }
        }
        /// <summary>
        /// Small shadowed text, using the same scheme as DrawStringLargeShadow but with
        /// SMALL_STRING and half the nudge (0.8 * scale).
        /// </summary>
        public void DrawStringSmallShadow(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2, float alpha_mod)
        {
            pos.y = pos.y + STRING_OFFSET * scale * 1;

            c1.a = alpha * alpha_mod * CONVERT;
            c2.a = alpha * alpha_mod * CONVERT;

            switch (so)
            {
                case StringOffset.CENTER:
                    game.DrawStringAlignCenter(s, pos + Vector2.one * 2, SMALL_STRING * scale, c2);
                    game.DrawStringAlignCenter(s, pos, SMALL_STRING * scale, c1);
                    break;
                case StringOffset.RIGHT:
                    game.DrawStringAlignRight(s, pos + Vector2.one * 2, SMALL_STRING * scale, c2);
                    game.DrawStringAlignRight(s, pos, SMALL_STRING * scale, c1);
                    break;
                case StringOffset.LEFT:
                    game.DrawStringAlignLeft(s, pos + Vector2.one * 2, SMALL_STRING * scale, c2);
                    game.DrawStringAlignLeft(s, pos, SMALL_STRING * scale, c1);
                    break;
            }
        }
        /// <summary>
        /// Small text at SMALL_STRING * scale, with pos.y increased by 0.8 * scale. For scale 1.3
        /// that gives size 15.6 and a nudge of 1.04.
        /// </summary>
        public void DrawStringSmall(string s, Vector2 pos, float scale, StringOffset so, Color c1, float alpha_mod)
        {
            pos.y = pos.y + STRING_OFFSET * scale * 1;

            c1.a = alpha * alpha_mod * CONVERT;

            switch (so)
            {
                case StringOffset.CENTER:
                    game.DrawStringAlignCenter(s, pos, SMALL_STRING * scale, c1);
                    break;
                case StringOffset.RIGHT:
                    game.DrawStringAlignRight(s, pos, SMALL_STRING * scale, c1);
                    break;
                case StringOffset.LEFT:
                    game.DrawStringAlignLeft(s, pos, SMALL_STRING * scale, c1);
                    break;
            }
        }
        /// <summary>
        /// Corner form: converts two corners into a center and a half-extent (scale = (v2 - v1) /
        /// 2). Corners (0, 0) and (100, 40) give center (50, 20) and scale (50, 20).
        /// </summary>
        public void DrawBox(Color c, Vector2 v1, Vector2 v2, float alpha_mod)
        {
            Vector2 scale = (v2 - v1) / 2;
            Vector2 pos = v1 + scale;

            c.a = alpha * alpha_mod * CONVERT;

            game.DrawQuad(pos, scale, c, 30);
        }
        /// <summary>
        /// Center form: v1 is the center, and sx and sy pass straight through as the half-extent.
        /// So DrawBox(c, p, 640, 1, 255) spans 1280 wide and 2 high around p.
        /// </summary>
        public void DrawBox(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
        {
            Vector2 scale = Vector2.right * sx + Vector2.up * sy;
            Vector2 pos = v1;

            c.a = alpha * alpha_mod * CONVERT;

            game.DrawQuad(pos, scale, c, 30);
        }
        /// <summary>
        /// Applies no rotation and passes 29 as DrawQuad's last argument, where DrawBox passes 30.
        /// </summary>
        public void DrawBoxGradientUpDown(Color c, Vector2 v1, Vector2 v2, float alpha_mod)
        {
            Vector2 scale = (v2 - v1) / 2;
            Vector2 pos = v1 + scale;

            c.a = alpha * alpha_mod * CONVERT;

            game.DrawQuad(pos, scale, c, 29);
        }
        public void DrawBoxGradientUpDown(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
        {
            Vector2 scale = Vector2.right * sx + Vector2.up * sy;
            Vector2 pos = v1;

            c.a = alpha * alpha_mod * CONVERT;

            game.DrawQuad(pos, scale, c, 29);
        }
        /// <summary>
        /// The horizontal variants rotate the quad a quarter turn, so they swap scale.x and scale.y
        /// first to keep sx as the on-screen width. With sx 640 and sy 1, scale becomes (1, 640),
        /// which after turning by π/2 covers 640 across and 1 tall.
        /// </summary>
        public void DrawBoxGradientLeftRight(Color c, Vector2 v1, Vector2 v2, float alpha_mod)
        {
            Vector2 scale = (v2 - v1) / 2;
            Vector2 pos = v1 + scale;
            float t = scale.x;
            scale.x = scale.y;
            scale.y = t;

            c.a = alpha * alpha_mod * CONVERT;

            game.DrawQuadRotated(pos, scale, Mathf.PI / 2, c, 29);
        }
        public void DrawBoxGradientLeftRight(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
        {
            Vector2 scale = Vector2.right * sx + Vector2.up * sy;
            Vector2 pos = v1;
            float t = scale.x;
            scale.x = scale.y;
            scale.y = t;

            c.a = alpha * alpha_mod * CONVERT;

            game.DrawQuadRotated(pos, scale, Mathf.PI / 2, c, 29);
        }
        /// <summary>
        /// The Down and Up variants keep the axes unswapped and differ only in rotation: π turns
        /// the quad over, while 0 leaves it as is.
        /// </summary>
        public void DrawBoxGradientDown(Color c, Vector2 v1, Vector2 v2, float alpha_mod)
        {
            Vector2 scale = (v2 - v1) / 2;
            Vector2 pos = v1 + scale;

            c.a = alpha * alpha_mod * CONVERT;

            game.DrawQuadRotated(pos, scale, Mathf.PI, c, 26);
        }
        public void DrawBoxGradientDown(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
        {
            Vector2 scale = Vector2.right * sx + Vector2.up * sy;
            Vector2 pos = v1;

            c.a = alpha * alpha_mod * CONVERT;

            game.DrawQuadRotated(pos, scale, Mathf.PI, c, 26);
        }
        public void DrawBoxGradientUp(Color c, Vector2 v1, Vector2 v2, float alpha_mod)
        {
            Vector2 scale = (v2 - v1) / 2;
            Vector2 pos = v1 + scale;

            c.a = alpha * alpha_mod * CONVERT;

            game.DrawQuadRotated(pos, scale, 0, c, 26);
        }
        public void DrawBoxGradientUp(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
        {
            Vector2 scale = Vector2.right * sx + Vector2.up * sy;
            Vector2 pos = v1;

            c.a = alpha * alpha_mod * CONVERT;

            game.DrawQuadRotated(pos, scale, 0, c, 26);
        }
        /// <summary>
        /// The Left variants turn by π/2 after the same axis swap. The Right variants use 3π/2, so
        /// the two face opposite ways, as in paired layouts such as DrawMinorLeftHeader and
        /// DrawMinorRightHeader.
        /// </summary>
        public void DrawBoxGradientLeft(Color c, Vector2 v1, Vector2 v2, float alpha_mod)
        {
            Vector2 scale = (v2 - v1) / 2;
            Vector2 pos = v1 + scale;
            float t = scale.x;
            scale.x = scale.y;
            scale.y = t;

            c.a = alpha * alpha_mod * CONVERT;

            game.DrawQuadRotated(pos, scale, Mathf.PI / 2, c, 26);
        }
        public void DrawBoxGradientLeft(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
        {
            Vector2 scale = Vector2.right * sx + Vector2.up * sy;
            Vector2 pos = v1;
            float t = scale.x;
            scale.x = scale.y;
            scale.y = t;

            c.a = alpha * alpha_mod * CONVERT;

            game.DrawQuadRotated(pos, scale, Mathf.PI / 2, c, 26);
        }
        /// <summary>
        /// Right variant: the same axis swap as DrawBoxGradientLeft, but a three-quarter turn,
        /// which is the direction left-column buttons and DrawMinorLeftHeader use.
        /// </summary>
        public void DrawBoxGradientRight(Color c, Vector2 v1, Vector2 v2, float alpha_mod)
        {
            Vector2 scale = (v2 - v1) / 2;
            Vector2 pos = v1 + scale;
            float t = scale.x;
            scale.x = scale.y;
            scale.y = t;

            c.a = alpha * alpha_mod * CONVERT;

            game.DrawQuadRotated(pos, scale, Mathf.PI * 3 / 2, c, 26);
        }
        public void DrawBoxGradientRight(Color c, Vector2 v1, float sx, float sy, float alpha_mod)
        {
            Vector2 scale = Vector2.right * sx + Vector2.up * sy;
            Vector2 pos = v1;
            float t = scale.x;
            scale.x = scale.y;
            scale.y = t;

            c.a = alpha * alpha_mod * CONVERT;

            game.DrawQuadRotated(pos, scale, Mathf.PI * 3 / 2, c, 26);
        }
    }
}
