/*
 * Models one fighter in a two-dimensional fighting game: its per-character setup, gamepad or bot
 * input, movement and gravity, attacks and special moves, power and combo bookkeeping, damage
 * taken, and drawing. On each tick, Update advances projectiles, animation and timers through
 * UpdateSprite, then refills the shared controller_state array from UpdateInput or AI_Processor,
 * and UpdateSprite reads those flags on the following tick. CreatePlayer has to run before
 * LoadTextures and Update, because it fills move_list, the projectile lists, superTimer and the
 * per-character stats that they use. A melee hit flows from OnCollision2 on the attacker, through
 * CalculateCombo, into TakeDamage2 on the defender, which changes health, power and score and then
 * calls CheckHealth. Draw also calls ProcessSuper, so super effects advance once per drawn frame
 * rather than once per update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

//ATTACK CODES:
//UP = 0
//DOWN = 1
//LEFT = 2
//RIGHT = 3
//*DIA_UL = 4
//*DIA_UR = 5
//*DIA_DL = 6
//*DIA_DR = 7
//P
//K
//UDLR

//SPECIAL ATTACKS SEQUENCE

//FORWARD+P
//FORWARD+DIA_UP+P
//DOWN,DIA_DOWN_FOWARD,FORWARD,K

namespace WindowsGame1
{
    /// <summary>
    /// A fighter derives from gobjects, which supplies position (spriteX, spriteY), size (scaleX,
    /// scaleY), health, the animations table and the hitboxes written here. The sign of scaleX
    /// carries facing: UpdateSprite makes it positive when moving right and negative when moving
    /// left, and a negative scaleX is drawn flipped.
    /// </summary>
    public class player : gobjects
    {
        /// <summary>
        /// Pairs a name with a two-row control table and a cursor into it; SetMPos only assigns the
        /// cursor. Because this is a struct, a copy read out of an array or list has its own
        /// move_pos, so a change to the copy has to be stored back to take effect.
        /// </summary>
        public struct move
        {
            public string name;
            public control[,] sequence;
            public int move_pos;
            public int max;

            public void SetMPos(int num)
            {
                move_pos = num;
            }
        }

        /// <summary>
        /// Each value is used as an index into player_stats, so the order fixes each stat's slot:
        /// speed is 0 and aggressiveness is 8, which is why player_stats holds nine entries.
        /// </summary>
        public enum attributes
        {
            speed,
            defense,
            attack,
            power,
            jump,
            weight,
            vengeful,
            shyness,
            aggressiveness

        }

        public enum sounds
        {
            jumped,
            punched,
            kicked,
            supered,
            hurting
        }

        /// <summary>
        /// Groups two ten-slot arrays; only the parameterless constructor allocates them.
        /// </summary>
        public struct information
        {
            public int[] player_stats;
            public bool[] wave;
        }

        //static data members
        public int o_PlayerNum = 0;
        /// <summary>
        /// Upper bound for power. UpdateSprite clamps to it on every step that is not KO or a win,
        /// and the super combo needs a full bar: both the scombo motion check and the start of the
        /// super combo compare against this value.
        /// </summary>
        public const int MAX_POWER = 300;
        /// <summary>
        /// Power added by each kick, super kick, punch or super punch that starts while power is
        /// below MAX_POWER. The test happens before the addition, so 299 becomes 302 and the clamp
        /// on the next step brings it back to 300.
        /// </summary>
        public const int POWERUP_RATE = 3;
        public const int S_PWR_ATTK_DRAIN = 100;
        /// <summary>
        /// Cost of a powered jump. The stronger jump impulse (27 × the power stat instead of 20 ×)
        /// is only used when at least this much power is available, and this amount is then
        /// subtracted.
        /// </summary>
        public const int P_JUMP_DRAIN = 70;
        public const int R_DRAIN = 1;
        public const int W_BLOCK_BREAKD = 100;
        /// <summary>
        /// Used in Draw as the width and height of the source rectangle for the water bubbles quad,
        /// so the bubbles are drawn 200 units square.
        /// </summary>
        public const int S_BLOCK_BREAKD = 200;


        //general variables
        public PlayerIndex player_num;
        /// <summary>
        /// Selects the per-character branch in CreatePlayer and ProcessSuper and several name
        /// checks, and it forms part of every content path in LoadSound and LoadTextures, so it
        /// must match a character folder under char_path. DestroyPlayer sets it to null.
        /// </summary>
        public string character;

        /// <summary>
        /// Indexed by (int)control. UpdateInput or the bot writes it on each update, and
        /// UpdateSprite, CheckSpecial, CheckSpecialEasy and the damage methods read it. The
        /// defender's own pwrup and blk entries decide counters and power blocks when it is hit, so
        /// a bot's last choices also shape how it takes damage.
        /// </summary>
        public bool[] controller_state = new bool[25];
        /// <summary>
        /// Receives a copy of controller_state at the end of each UpdateInput pass that finds the
        /// pad connected.
        /// </summary>
        public bool[] prev_controller_state = new bool[25];
        public int move_pos = 0;
        /// <summary>
        /// Special moves in the order CreatePlayer adds them. CheckSpecial walks this list in order
        /// and matches each entry's sequence against controller_state, and releasing the right
        /// trigger resets every entry's move_pos to 0.
        /// </summary>
        public List<Special> move_list = new List<Special>();
        /// <summary>
        /// Nine stats indexed by attributes. CreatePlayer sets speed, power, attack, aggressiveness
        /// and vengeful per character; defense, jump, weight and shyness are not assigned by it and
        /// keep their default of 0.
        /// </summary>
        public float[] player_stats = new float[9];
        /// <summary>
        /// Number of projectiles in bullets whose state is live. Update recounts it before
        /// UpdateSprite runs, and every firing path compares it with MAX_PROJECTILE_COUNT.
        /// </summary>
        public int p_count = 0;
        /// <summary>
        /// Meter from 0 to MAX_POWER that specials, supers, powered jumps, dashes, counters and
        /// block breaks spend. Play starts at 150, and DestroyPlayer sets it back to 150.
        /// </summary>
        public float power = 150f;
        /// <summary>
        /// How many projectiles may be live at once. CreatePlayer raises it for characters that
        /// allocate several shots (ant 4, stickgirl 3, fosforo 4, yaatom 2), and firing also
        /// requires the chosen slot index to be below this value.
        /// </summary>
        public int MAX_PROJECTILE_COUNT = 1;
        /// <summary>
        /// Pitch passed to this fighter's sound effects. bigguy's super lowers it to -0.3 while
        /// growing, and bilto's super sets every other fighter's pitch to -1 until its timer
        /// reports done.
        /// </summary>
        public float myPitch=0f;
        public Vector3 comboPos;

        /// <summary>
        /// Lower limit for combo_string_size. DrawComboString shrinks the text by 0.1 per draw only
        /// while the size is above this value.
        /// </summary>
        public float combo_string_sizeMAX = 0.5f;

        /// <summary>
        /// Scale of the combo text. CalculateCombo sets it to 1.5 on each counted hit, and
        /// DrawComboString steps it down 1.5, 1.4, … until it is no longer above 0.5, which takes
        /// about ten draws.
        /// </summary>
        public float combo_string_size = 1f;
        /// <summary>
        /// Scales all time-based power gain in UpdateSprite, which multiplies it by elapsed game
        /// milliseconds. DestroyPlayer restores 0.013.
        /// </summary>
        public float PTIME_RATE = 0.013f;
        public GamePadState currentState;
        /// <summary>
        /// Previous gamepad reading. UpdateInput uses it for edge checks on Back, on the A release
        /// and on both triggers, and stores the new reading into it at the end of a connected pass.
        /// </summary>
        public GamePadState m_PreviousGamePadState;
        /// <summary>
        /// Primary projectile pool. CreatePlayer fills it, Update advances every entry, and firing
        /// reuses the first entry whose state is dead, so no projectile is allocated during play.
        /// bullets[0] also serves as the reference for energy cost and speed.
        /// </summary>
        public List<projectile> bullets= new List<projectile>();
        /// <summary>
        /// Upward impulse taken from vertical speed on a jump. It is recomputed on every jump as 20
        /// or 27 times the power stat.
        /// </summary>
        public float JumpStrength = 50f;
        public int jumpBoost = 10;

        /// <summary>
        /// Throttles the block sound. It is set false after the sound plays, and Update sets it
        /// true again once blockFXNow_Counter passes 100, so the sound plays at most once per 100
        /// game milliseconds.
        /// </summary>
        public bool CanPlayBlockFX = true;
        /// <summary>
        /// Set on landing, so that the falling animation restarts once on the next descent and not
        /// on every airborne step.
        /// </summary>
        public bool reset_jump_fall = false;
        public bool blocked = false;
        public bool comboed = false;
        public bool special = false;
        /// <summary>
        /// True while the right trigger is held in play. UpdateSprite then sends grounded input to
        /// CheckSpecial or CheckSpecialEasy as motion steps instead of starting normal attacks or
        /// running.
        /// </summary>
        public bool input_mode = false;
        public bool drop = false;
        /// <summary>
        /// False while the fighter is guarding. UpdateSprite then holds the block or airb state,
        /// which the damage methods test when deciding whether a hit is guarded, and OnCollision2
        /// passes !hold_done to CalculateCombo as the guard flag.
        /// </summary>
        public bool hold_done = true;
        /// <summary>
        /// Copy of the current animation's done flag. A new attack, move, jump or block only starts
        /// when this is true, and starting one sets it false.
        /// </summary>
        public bool action_done = true;

        /// <summary>
        /// Millisecond accumulators. player_Speed_Counter gates the sprite step to
        /// Game1.current_Object_speed, blockFXNow_Counter times the block-sound throttle, and
        /// ai_Speed_Counter gates how often a bot makes a decision.
        /// </summary>
        public double player_Speed_Counter = 0;
        public double blockFXNow_Counter = 0;
        public double ai_Speed_Counter = 0;
        public bool aiWayPoint;

        /// <summary>
        /// Turns on the trail effect passed to DrawFrame. Dashes, guard with power and the super
        /// combo set it, and most state changes clear the old animation's trails first so that they
        /// do not carry over.
        /// </summary>
        public bool shadowOn=false;

        //sound variables
       
        public bool jumped = false;
        /// <summary>
        /// Sound request flags for UpdateSounds. Each flag is cleared once its cue plays, so a
        /// single request gives a single cue.
        /// </summary>
        public bool punched = false;
        public bool spunched = false;
        public bool kicked = false;
        public bool skicked = false;
        /// <summary>
        /// Requests a super. UpdateSprite starts SUPERMODE when this is set, power is at least 250
        /// and superTimer reports done; the flag is also passed to Fire when a projectile is
        /// launched.
        /// </summary>
        public bool supered = false;
        /// <summary>
        /// Requests the super combo. UpdateSprite starts it when power is full and no attack
        /// started on that step, and it then empties power.
        /// </summary>
        public bool superedC = false;
        /// <summary>
        /// While true, UpdateSprite plays superComboSequence one action at a time instead of
        /// reading input, and CalculateCombo uses the super hit sound.
        /// </summary>
        public bool superComboOn = false;
        /// <summary>
        /// Next position in superComboSequence. When it reaches the array length, the combo ends
        /// and the index returns to 0.
        /// </summary>
        public int superComboIndex = 0;
        public bool hurting = false;
        /// <summary>
        /// These flags make each attack button act once per press. UpdateSprite clears a flag when
        /// it starts the matching attack, and UpdateInput sets it again only after the button is
        /// up. The bot sets them true whenever it presses a button, so its attacks do not wait for
        /// a release.
        /// </summary>
        public bool Yreleased = true;
        public bool Xreleased = true;
        public bool Breleased = true;
        public bool Areleased = true;
        public bool StartReleased = true;
        public bool BackReleased = true;

        

        public int wins = 0;
        public int score_now = 0;
        public int score_total = 0;
        /// <summary>
        /// max_combo keeps the best combo_counter reached. UpdateSprite zeroes combo_counter
        /// whenever comboTimer reports done, and ResetScores and DestroyPlayer zero max_combo.
        /// </summary>
        public int max_combo = 0;
        public int combo_counter = 0;
        public int old_combo_counter = 0;

        /// <summary>
        /// Chooses the bot path in Update and decides which global list CreatePlayer adds the
        /// fighter to, so it has to be set before CreatePlayer runs.
        /// </summary>
        public bool AI = false;
        /// <summary>
        /// Read only by the looping AI_Processor, which waits for it and clears it after each
        /// decision pass.
        /// </summary>
        public bool UpdateAI = false;
        /// <summary>
        /// Set by TakeDamage2 when a bot is hit. The next decision pass reacts by jumping, and
        /// possibly powering up, then clears it.
        /// </summary>
        public bool aiHit = false;
        /// <summary>
        /// Alternates which of two attacks the bot throws within a play_ability band, so successive
        /// passes mix the two attacks. A hit on the bot resets it to false.
        /// </summary>
        public bool aiAttk = false;

        /// <summary>
        /// Set when the sprite reaches the floor clamp and cleared whenever vertical speed is
        /// non-zero. It gates jumping, running, motion input and friction.
        /// </summary>
        public bool touching_ground = false;
        public bool sjump = false;
        /// <summary>
        /// Set when the fireball motion completes. UpdateSprite then starts the sp1 animation, and
        /// the projectile itself leaves only once that animation reports done.
        /// </summary>
        public bool FIRE_PROJ = false;
        /// <summary>
        /// SPECIAL2ON and SLIDEON are set by the dragon and slide motions. UpdateSprite consumes
        /// each of them on the next grounded step whose animation is done.
        /// </summary>
        public bool SPECIAL2ON = false;
        public bool SLIDEON = false;
        /// <summary>
        /// True while a super is active. ProcessSuper runs the per-character effect and clears this
        /// flag either right after launching or when superTimer reports done.
        /// </summary>
        public bool SUPERMODE = false;
        public bool GRAVITON = false;
        /// <summary>
        /// Marks a power block earned in TakeDamage2, TakeProjectileDamage or the bot's hurt
        /// counter. UpdateSprite turns it into the sblock move when pwrup is held while hurt and
        /// guarding, and then clears it.
        /// </summary>
        public bool SBLOCKON = false;
        public bool power_up = false;
        /// <summary>
        /// Recomputed on every sprite step from player_state. The bot reads the first human's value
        /// to choose between blocking and attacking.
        /// </summary>
        public bool attacking = false;
        public bool p_attacking = false;
        public bool IMPACT = false;
        /// <summary>
        /// Passed by ref to the current animation's Update, which may change it. OnCollision2
        /// applies melee damage only while it is true.
        /// </summary>
        public bool hit = false;
        public bool TAG = false;
        /// <summary>
        /// Set by CheckHealth when health falls to 0 or below outside practice, and by SetState for
        /// death. UpdateSprite then forces the death state, the bot stops deciding, and damage
        /// methods ignore further hits.
        /// </summary>
        public bool KO = false;
        public bool WIN = false;
        /// <summary>
        /// Enables the combo text and is passed negated to TakeDamage2 as NOTcombo, so super punch
        /// and super kick knockback only applies when no chain is running. UpdateSprite clears it
        /// when comboTimer reports done.
        /// </summary>
        public bool comboOn = false;
        public gtimer superTimer;
        /// <summary>
        /// Only an active fighter is updated in Update and can be hit through OnCollision2.
        /// </summary>
        public bool active = false;
        /// <summary>
        /// -1 when no motion is being tracked; otherwise the last move_list index whose first entry
        /// matched in CheckSpecial.
        /// </summary>
        public int activeMove = -1;
        /// <summary>
        /// Time allowed for a motion. CheckSpecial starts it on a motion's first entry and resets
        /// all moves when it reports done.
        /// </summary>
        public gtimer input_timer;
        /// <summary>
        /// OnCollision2 applies another melee hit only once this reports done, and CalculateCombo
        /// restarts it after each counted hit, so one contact is not scored on every overlapping
        /// step.
        /// </summary>
        public gtimer attackWindow; //window to perform other attack 
        /// <summary>
        /// Bounds the gap between chained hits. CalculateCombo extends it on each hit, and when it
        /// reports done UpdateSprite zeroes the combo and restarts it.
        /// </summary>
        public gtimer comboTimer;
        public GameTime gt;

        AnimatedTexture RunTexture = new AnimatedTexture();
        AnimatedTexture JumpTexture = new AnimatedTexture();
        AnimatedTexture StandTexture = new AnimatedTexture();
        AnimatedTexture PunchTexture = new AnimatedTexture();
        AnimatedTexture SPunchTexture = new AnimatedTexture();
        AnimatedTexture KickTexture = new AnimatedTexture();
        AnimatedTexture SKickTexture = new AnimatedTexture();
        AnimatedTexture BlockTexture = new AnimatedTexture();
        AnimatedTexture DeathTexture = new AnimatedTexture();
        AnimatedTexture HurtTexture = new AnimatedTexture();
        AnimatedTexture StilljTexture = new AnimatedTexture();
        AnimatedTexture FallTexture = new AnimatedTexture();
        AnimatedTexture AirBTexture = new AnimatedTexture();
        AnimatedTexture Sp1Texture = new AnimatedTexture();
        AnimatedTexture Sp2Texture = new AnimatedTexture();
        AnimatedTexture ComboTexture = new AnimatedTexture();
        AnimatedTexture SBlockTexture = new AnimatedTexture();
        AnimatedTexture WinTexture = new AnimatedTexture();

        /// <summary>
        /// The animation used on the previous sprite step. Trails are cleared on it when the state
        /// changes, so that they do not stay behind on an animation that is no longer drawn.
        /// </summary>
        public AnimatedTexture OldAnimation;

        public Texture2D char_Action;
        /// <summary>
        /// Current action. It is also the index into animations for updating and drawing, so the
        /// state has to name a slot that LoadTextures filled.
        /// </summary>
        public action player_state;
        
        public control pstate;

        public SoundEffect die;
        public SoundEffect fire;
        public SoundEffectInstance fInstance;
        public SoundEffectInstance charInstance;
        public SoundEffect hurtCue, kickCue, punchCue, s_attackCue, jumpCue,winCue,blockingCue;
        public SoundEffectInstance myBlockingSoundFX;

        /// <summary>
        /// Actions played in order during a super combo. The length differs by character, for
        /// example 7 for stickman and 3 for yaatom, and the playback ends when superComboIndex
        /// reaches it.
        /// </summary>
        public action[] superComboSequence;

        /// <summary>
        /// Primary shot for characters that fire one projectile. For stickman, guard, lily,
        /// j-maik-bot and bilto, CreatePlayer adds this same instance to bullets, so the stickman
        /// and lily supers in ProcessSuper launch a projectile that Update advances and
        /// DrawProjectiles draws.
        /// </summary>
        projectile special1;

        /// <summary>
        /// Two-row motion tables. Row 0 is read while facing right and row 1 while facing left, and
        /// the last column holds the button that finishes the motion.
        /// </summary>
        public control[,] sp1_seq,
                          sp2_seq,
                          sp3_seq,
                          sp4_seq,
                          scombo,
                          super;

        public information p_info;
        /// <summary>
        /// Secondary projectiles that supers launch. It stays null for characters whose branch
        /// never creates it, so every loop over it checks for null first.
        /// </summary>
        public List<projectile> bullets2;
        public sounds sound_action;
        

        
        /// <summary>
        /// Builds a default stickman on pad one at the origin, loads its sounds at once, and sizes
        /// both hitboxes from the scale values held at construction. It creates no superTimer, so
        /// CreatePlayer still has to run before Update.
        /// </summary>
        public player()
        {
            spriteX = spriteY = 0;
            player_num = PlayerIndex.One;
            character = "stickman";
            type = "player";

            p_info.player_stats = new int[10];
            p_info.wave = new bool[10];

            special1 = new projectile();

            input_timer = new gtimer(200);
            attackWindow = new gtimer(500);
            comboTimer = new gtimer(600);

            Facing();

            for (int x = 0; x < 20; x++)
                controller_state[x] = false;
            LoadSound();

            // Both boxes use whatever scale and scaling factors are in place at construction.
            // UpdateSprite rebuilds them on every sprite step, so these values only matter before
            // the first step.
            bb = new BoundingBox(new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor, 0),
                                 new Vector3(spriteX + scaleX - scalingXfactor, spriteY + scaleY - scalingYfactor, 0));

            bb2 = new BoundingBox(new Vector3(spriteX, spriteY, 0),
                                 new Vector3(spriteX + scaleX, spriteY + scaleY, 0));
        }

        /// <summary>
        /// Only sets the pad, the numeric player id and the timers. No character name is set and no
        /// sounds are loaded, so CreatePlayer and LoadTextures have to follow before the fighter is
        /// used.
        /// </summary>
        public player(PlayerIndex pad_number)
        {
            player_num = pad_number;
            // o_PlayerNum keeps the pad as an int; j-maik-bot's forcefield is created with it.
            o_PlayerNum =(int)pad_number;
            input_timer = new gtimer(200);
            attackWindow = new gtimer(500);
            comboTimer = new gtimer(600);

            for (int x = 0; x < 20; x++)
                controller_state[x] = false;
            bb = new BoundingBox(new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor, 0),
                                 new Vector3(spriteX + scaleX - scalingXfactor, spriteY + scaleY - scalingYfactor, 0));

            bb2 = new BoundingBox(new Vector3(spriteX, spriteY, 0),
                                 new Vector3(spriteX + scaleX, spriteY + scaleY, 0));

        }

        /// <summary>
        /// Like the default constructor, but for a named character at a given position. orientation
        /// is multiplied into the absolute scale, so 1 gives a positive scaleX and -1 a negative
        /// one. input_timer gets a limit of 300 here, against 200 in the other constructors.
        /// </summary>
        public player(string name, PlayerIndex pad_number, int X, int Y, int orientation)
        {
            player_num = pad_number;
            o_PlayerNum = (int)pad_number;
            character = name;
            type = "player";

            SetPos(X, Y, orientation);

            special1 = new projectile();
            input_timer = new gtimer(300);
            attackWindow = new gtimer(500);
            comboTimer = new gtimer(600);
            for (int x = 0; x < 20; x++)
                controller_state[x] = false;
            LoadSound();

            bb = new BoundingBox(new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor, 0),
                                 new Vector3(spriteX + scaleX - scalingXfactor, spriteY + scaleY - scalingYfactor, 0));

            bb2 = new BoundingBox(new Vector3(spriteX, spriteY, 0),
                                 new Vector3(spriteX + scaleX, spriteY + scaleY, 0));

        }

        /// <summary>
        /// Same as the named constructor plus a tint. It picks special1 by name: bigguy and lily
        /// get a sparkles projectile and every other name a default one.
        /// </summary>
        public player(string name, PlayerIndex pad_number, int X, int Y, int orientation, Color pcolor)
        {
            player_num = pad_number;
            o_PlayerNum = (int)pad_number;
            character = name;
            type = "player";

            tint = pcolor;

            SetPos(X, Y, orientation);

            input_timer = new gtimer(200);
            attackWindow = new gtimer(500);
            comboTimer = new gtimer(600);
            
            switch (name)
            {
                case "stickman":
                    special1 = new projectile();
                    break;
                case "bigguy":
                    special1 = new projectile("sparkles");
                    break;
                case "ant":
                    special1 = new projectile();
                    break;
                case "lily":
                    special1 = new projectile("sparkles");
                    break;
                default:
                    special1 = new projectile();
                    break;
            }
             

            for (int x = 0; x < 20; x++)
                controller_state[x] = false;
            LoadSound();

            bb = new BoundingBox(new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor, 0),
                                 new Vector3(spriteX + scaleX - scalingXfactor, spriteY + scaleY - scalingYfactor, 0));

            bb2 = new BoundingBox(new Vector3(spriteX, spriteY, 0),
                                 new Vector3(spriteX + scaleX, spriteY + scaleY, 0));
        }

        /// <summary>
        /// Configures the fighter for a named character. It registers the fighter in Game1.Bots or
        /// Game1.Humans according to AI, sets position, the base size 400 and the hitbox insets,
        /// and then a per-character branch builds projectiles, superTimer, stats, motion tables,
        /// move_list and superComboSequence. Nothing is cleared here, so calling it twice on one
        /// object registers it twice and adds to bullets and move_list again; DestroyPlayer empties
        /// those lists.
        /// </summary>
        public virtual void CreatePlayer(string name, int X, int Y, int orientation, bool pactive, Color pcolor)
        {
            Special fireball;
            Special flower;
            Special superCombo;
            Special superMove;
            star star;
            stone stone;
            planetf planetf;
            projectile shot;
            projectile flame;
            ball ball;
            cone cone;
            forcefield ff;
            beam beam;
            stickball ball2;

            InitializeQuads();

            character = name;
            type = "player";
          
            tint = pcolor;
            oldTint = tint;
            comboOn = true;
            
            if (AI)
            {     
                Game1.Bots.Add(this);
            }
            else
            {
                Game1.Humans.Add(this);
            }

            //basic stats (most of the below are changed within the cases)
            
            player_stats[(int)attributes.speed] = 1f;
            // Defaults that most branches overwrite. guard sets neither power nor attack, so it
            // keeps 1.1 and 0.75.
            player_stats[(int)attributes.power] = 1.1f;
            player_stats[(int)attributes.attack] = 0.75f;
            
            //player state
            player_state = action.stand;
            
            active = pactive;
            SetPos(X, Y, orientation);
            m_dSpriteHorizSpeed = 0f;
            m_dSpriteVertSpeed = 0f;

            // Base size 400. A branch that changes the size does so after this line, and
            // projectiles built before that change take their size from 400.
            scaleY = scaleX = 400f;

            // Hitbox insets: (int)|400 × 0.33333333| = 133 and (int)(133 × 0.7) = 93. Each inset
            // trims both sides of the sprite, so the box built with the first inset is 400 − 266 =
            // 134 wide and the box built with the second is 400 − 186 = 214 wide.
            scalingYfactor = scalingXfactor = (int)Math.Abs(scaleX*0.33333333);//fine tune this per player
            scalingYfactor2 = scalingXfactor2 = (int)Math.Abs(scalingXfactor * 0.7);

            switch (name)
            {
                #region STICKMAN
                case "stickman":
                    // One fireball in bullets, which matches the default MAX_PROJECTILE_COUNT of
                    // 1, so stickman has one shot on screen at a time.
                    special1 
                        = new projectile("fireball", 2.0f , 15, 13, 50,MAX_POWER, ProjectileType.fireball, (int)player_num);
                    bullets.Add(special1);


                    // Power does not regenerate while superTimer is running, so the limit set here
                    // also decides how long each super pauses regeneration: 1000 for stickman,
                    // 12000 for bigguy.
                    superTimer = new gtimer(1000);



                    player_stats[(int)attributes.attack] = 0.3f;

                    player_stats[(int)attributes.aggressiveness] = 0.5f;
                    player_stats[(int)attributes.vengeful] = 0.5f;

                    //fireball setup
                    sp1_seq = new control[2, 4] { { control.down, control.downright, control.right,control.p},
                                                   { control.down, control.downleft, control.left,control.p} };
                    //SPECIAL 2 MOVES
                    sp2_seq = new control[2, 4] { { control.right, control.upright, control.up,control.p }, 
                                                   { control.left, control.upleft, control.up,control.p } };
                    //super seq
                    scombo = new control[2, 4] { { control.right, control.left, control.right,control.k }, 
                                                   { control.left, control.right, control.left,control.k } };

                    // These entries include dleft and dright, which UpdateInput sets only from the
                    // d-pad, so this motion can only be entered with the d-pad, not the
                    // thumbstick.
                    super = new control[2, 4] { { control.left, control.dleft, control.down,control.k }, 
                                               { control.right, control.dright, control.down,control.k } };

                    // CheckSpecial and CheckSpecialEasy switch on the Special's string name, not
                    // on the variable's name: the flower variable holds "dragon" here, which sets
                    // SPECIAL2ON.
                    fireball = new Special("fireball", sp1_seq);
                    flower = new Special("dragon", sp2_seq);
                    superCombo = new Special("scombo", scombo);
                    superMove = new Special("super", super);

                    move_list.Add(fireball);
                    move_list.Add(flower);
                    move_list.Add(superCombo);
                    move_list.Add(superMove);

                    // The last entry, sp1, ends the combo with the special animation. When that
                    // animation reports done, the firing code in UpdateSprite may release a
                    // projectile.
                    superComboSequence = new action[7] 
                    { 
                        action.kick, action.punch,
                        action.spunch,action.punch,
                        action.skick,action.kick,action.sp1 
                    };
                break;
            #endregion STICK MAN

            #region BIGGUY
                case "bigguy":
                    stone = new stone("rock", 10.30f, 15, 10, 50,MAX_POWER, ProjectileType.fireball, (int)player_num);
                    bullets.Add(stone);                

                    // 400 × 1.1666666 ≈ 466.67. originalScaleX records this size so that
                    // ProcessSuper can shrink back to it after the giant form. Insets:
                    // (int)(466.67 × 0.32) = 149, (int)(466.67 × 0.40) = 186, and the second inset
                    // is (int)(149 × 0.7) = 104.
                    scaleY = scaleX = scaleX * 1.1666666f;
                    originalScaleY = originalScaleX = Math.Abs(scaleX);
                    scalingXfactor = (int)(scaleX * 0.32);
                    scalingYfactor = (int)(scaleX * 0.40);

                    scalingYfactor2 = scalingXfactor2 = (int)Math.Abs(scalingXfactor * 0.7);

                    // A 12000 super timer: the giant form lasts until superTimer reports done, and
                    // ProcessSuper then shrinks the fighter 10% per call.
                    superTimer = new gtimer(12000);

                    player_stats[(int)attributes.speed] = 0.89f;
                    player_stats[(int)attributes.power] = 1.15f;
                    player_stats[(int)attributes.attack] = 0.50f;

                    player_stats[(int)attributes.aggressiveness] = 0.7f;
                    player_stats[(int)attributes.vengeful] = 0.7f;

                    //fireball setup
                    sp1_seq = new control[2, 4] { { control.left, control.upleft, control.up ,control.p},
                                                   { control.right, control.upright, control.up,control.p} };
                    //SPECIAL 2 MOVES
                    sp2_seq = new control[2, 4] { { control.right, control.upright, control.up,control.p },
                                                   { control.left, control.upleft, control.up,control.p } };
                    //super seq
                    scombo = new control[2, 4] { { control.down, control.dleft, control.left,control.k },
                                                   { control.down, control.dright, control.right,control.k } };

                    super = new control[2, 4] { { control.down, control.dright, control.right,control.k }, 
                                               { control.down, control.dleft, control.left,control.k } };

                    fireball = new Special("fireball", sp1_seq);
                    superCombo = new Special("scombo", scombo);
                    superMove = new Special("super", super);

                    move_list.Add(fireball);
                    move_list.Add(superCombo);
                    move_list.Add(superMove);


                    superComboSequence = new action[5] 
                    { 
                        action.kick, action.punch,
                        action.spunch,action.punch,
                        action.spunch
                    };

                    break;
            #endregion BIGGUY

            #region ANT
                case "ant":
                    //ants can fire up to 4 fireballs at a time
                    MAX_PROJECTILE_COUNT = 4;

                    // Four stars, one per allowed live projectile. Each is built with (int)(400 ×
                    // 0.5) = 200 as its last size argument, since the scale is still the 400 base.
                    for (int x=0;x<MAX_PROJECTILE_COUNT;x++)
                    {
                        star = new star("star", 2.5f, 3, 6, 30,(int)(Math.Abs(scaleX) * 0.5),ProjectileType.star, (int)player_num);
                        bullets.Add(star);
                    }

                    // With a 10000 limit, the ant's near-invisible tint from ProcessSuper lasts
                    // until superTimer reports done.
                    superTimer = new gtimer(10000);

                    player_stats[(int)attributes.speed] = 1.1f;
                    player_stats[(int)attributes.power] = 1.1f;
                    player_stats[(int)attributes.attack] = 0.4f;

                    player_stats[(int)attributes.aggressiveness] = 0.6f;
                    player_stats[(int)attributes.vengeful] = 0.9f;

                    //fireball setup
                    sp1_seq = new control[2, 4] { { control.down, control.downright, control.right,control.p},
                                                   { control.down, control.downleft, control.left,control.p} };
                    //SPECIAL 2 MOVES
                    sp2_seq = new control[2, 4] { { control.right, control.upright, control.up,control.p },
                                                   { control.left, control.upleft, control.up,control.p } };
                    //super seq
                    scombo = new control[2, 4] { { control.dleft, control.left, control.upleft,control.p }, 
                                                   { control.dright, control.right, control.upright,control.p } };

                    super = new control[2, 4] { { control.dright, control.right, control.upright,control.k }, 
                                               { control.dleft, control.left, control.upleft,control.k } };

                    fireball = new Special("fireball", sp1_seq);
                    superCombo = new Special("scombo", scombo);
                    superMove = new Special("super", super);

                    move_list.Add(fireball);
                    move_list.Add(superCombo);
                    move_list.Add(superMove);
                    
                    superComboSequence = new action[7] 
                    { 
                    action.punch,action.kick,
                    action.punch,action.kick,
                    action.punch,action.skick,action.sp1 
                    };
                    
                break;
            #endregion ANT

            #region GUARD
                // guard's shot uses the same fireball setup as stickman with slightly different
                // numbers. The planetf in bullets2 is what guard's super launches, from far
                // off-screen.
                case "guard":
                    special1 = new projectile("fireball", 2.0f, 15, 12, 40, MAX_POWER, ProjectileType.fireball, (int)player_num);
                    bullets.Add(special1);
                    bullets2 = new List<projectile>();
                    planetf = new planetf("planetf", 2, 4, 2, 0, 3000, ProjectileType.fireball, (int)player_num);
                    bullets2.Add(planetf);

                    superTimer = new gtimer(10000);

                    player_stats[(int)attributes.speed] = 0.89f;
                    player_stats[(int)attributes.aggressiveness] = 0.8f;
                    player_stats[(int)attributes.vengeful] = 0.3f;

                    //fireball setup
                    sp1_seq = new control[2, 4] { { control.down, control.downright, control.right,control.p},
                                                   { control.down, control.downleft, control.left,control.p} };
                    //SPECIAL 2 MOVES
                    sp3_seq = new control[2, 4] { { control.right, control.down, control.downright,control.k }, 
                                                   { control.left, control.down, control.downleft,control.k } };

                    //super seq
                    scombo = new control[2, 4] { {control.up, control.upleft, control.left,control.k }, 
                                                   { control.up, control.upright, control.right,control.k } };

                    super = new control[2, 4] { { control.up, control.upright, control.right,control.k }, 
                                               { control.up, control.upleft, control.left,control.k } };

                    fireball = new Special("fireball", sp1_seq);
                    // The slide table is sp3_seq, which only guard fills. The "slide" cases read
                    // sp3_seq, so only a move named "slide" may be added for a character that sets
                    // it.
                    flower = new Special("slide", sp3_seq);
                    superCombo = new Special("scombo", scombo);
                    superMove = new Special("super", super);

                    move_list.Add(fireball);
                    move_list.Add(flower);
                    move_list.Add(superCombo);
                    move_list.Add(superMove);
                    
                    superComboSequence = new action[6] 
                    { 
                        action.kick, action.punch,
                        action.spunch,action.punch,
                        action.kick,action.sp2
                    };

                    
                break;
            #endregion GUARD

            #region LILY
                case "lily":
                    // The slash is built before lily's size change, so its last size argument is
                    // (int)(400 × 1.2) = 480.
                    special1 = new projectile("slash", 1.7f, 12, 10, 20, (int)(scaleX*1.2), ProjectileType.fireball, (int)player_num);
                    bullets.Add(special1);

                    // 400 × 1.3866667 ≈ 554.67; insets (int)(554.67 × 0.42) = 232 and (int)(232 ×
                    // 0.7) = 162.
                    scaleY = scaleX = scaleX * 1.3866667f;

                    scalingYfactor = scalingXfactor = (int)(scaleX * 0.42);
                    scalingYfactor2 = scalingXfactor2 = (int)Math.Abs(scalingXfactor * 0.7);

                    // A 3000 limit keeps lily's power regeneration paused only briefly after her
                    // super shot.
                    superTimer = new gtimer(3000);

                    player_stats[(int)attributes.speed] = 0.85f;
                    player_stats[(int)attributes.power] = 1.15f;
                    player_stats[(int)attributes.attack] = 0.65f;

                    player_stats[(int)attributes.aggressiveness] = 0.5f;
                    player_stats[(int)attributes.vengeful] = 0.4f;

                    //fireball setup
                    sp1_seq = new control[2, 4] { { control.down, control.downright, control.right,control.p},
                                                   { control.down, control.downleft, control.left,control.p} };
                    //SPECIAL 2 MOVES
                    sp2_seq = new control[2, 4] { { control.right, control.upright, control.up,control.p }, 
                                                   { control.left, control.upleft, control.up,control.p } };
                    //super seq
                    scombo = new control[2, 4] { { control.down, control.dleft, control.left,control.k }, 
                                                   { control.down, control.dright, control.right,control.k } };

                    super = new control[2, 4] { { control.down, control.dright, control.right,control.k }, 
                                               { control.down, control.dleft, control.left,control.k } };

                    fireball = new Special("fireball", sp1_seq);
                    superCombo = new Special("scombo", scombo);
                    superMove = new Special("super", super);

                    move_list.Add(fireball);
                    move_list.Add(superCombo);
                    move_list.Add(superMove);

                    superComboSequence = new action[5] 
                    { 
                        action.kick, action.punch,
                        action.spunch,action.kick,action.sp1 
                    };
                break;
            #endregion LILY

            #region J-MAIKBOT
                case "j-maik-bot":
                    // Also built before the size change, so (int)scaleX passes 400.
                    special1 = new projectile("redfireball", 1.8f, 13, 14, (int)(scaleX), 
                                              ProjectileType.fireball, (int)player_num);
                    bullets.Add(special1);
                    bullets2 = new List<projectile>();
                    // This forcefield is what the j-maik-bot super launches. While SUPERMODE is
                    // on, all three damage methods skip damage for this character and play
                    // shrinkSFX instead.
                    ff = new forcefield("forcefield", 2, 4, 7, 0, 800, ProjectileType.fireball, o_PlayerNum);
                    bullets2.Add(ff);

                    // Same enlargement as lily: ≈ 554.67 wide with insets 232 and 162.
                    scaleY = scaleX = scaleX * 1.3866667f;

                    scalingYfactor = scalingXfactor = (int)(scaleX * 0.42);
                    scalingYfactor2 = scalingXfactor2 = (int)Math.Abs(scalingXfactor * 0.7);

                    superTimer = new gtimer(10000);

                    player_stats[(int)attributes.speed] = 0.93f;
                    player_stats[(int)attributes.power] = 1.30f;
                    player_stats[(int)attributes.attack] = 0.60f;

                    player_stats[(int)attributes.aggressiveness] = 0.9f;
                    player_stats[(int)attributes.vengeful] = 0.1f;

                    //fireball setup
                    sp1_seq = new control[2, 4] { { control.down, control.downright, control.right,control.p},
                                                   { control.down, control.downleft, control.left,control.p} };
                    //SPECIAL 2 MOVES
                    sp2_seq = new control[2, 4] { { control.right, control.upright, control.up,control.p },
                                                   { control.left, control.upleft, control.up,control.p } };
                    //super seq
                    scombo = new control[2, 4] { { control.right, control.dright, control.up,control.k }, 
                                                   { control.left, control.dleft, control.up,control.k } };

                    super = new control[2, 4] { { control.down, control.dleft, control.left,control.p }, 
                                               { control.down, control.dright, control.right,control.p } };

                    fireball = new Special("fireball", sp1_seq);
                    superCombo = new Special("scombo", scombo);
                    superMove = new Special("super", super);

                    move_list.Add(fireball);
                    move_list.Add(superCombo);
                    move_list.Add(superMove);

                    superComboSequence = new action[6] 
                    { 
                        action.punch, action.kick,
                        action.spunch,action.punch,
                        action.kick,action.sp1
                    };

                break;
            #endregion J-MAIKBOT

            #region STICKGIRL
                case "stickgirl":
                    //stickgirls can fire up to 3 blasters at a time
                    MAX_PROJECTILE_COUNT = 3;
                    for (int x=0;x<MAX_PROJECTILE_COUNT;x++)
                    {
                        // Three bullets, one per allowed live shot, each taking the 400 base size
                        // as its last argument.
                        shot = new bullet("bullet", 1.7f, 13, 8, 5, (int)(scaleX), 
                                               ProjectileType.star, (int)player_num);
                        bullets.Add(shot);
                    }

                    bullets2 = new List<projectile>();
                    // The stickball in bullets2 is what the stickgirl super launches. After the
                    // super ends it is exploded once superTimer reports done while it is still
                    // live.
                    ball2 = new stickball("stickball", 2, 0, 2, 0, 800, ProjectileType.fireball, (int)player_num);
                    bullets2.Add(ball2);


                    superTimer = new gtimer(6000);
                    player_stats[(int)attributes.speed] = 1.00f;
                    player_stats[(int)attributes.power] = 1.20f;
                    player_stats[(int)attributes.attack] = 0.20f;

                    player_stats[(int)attributes.aggressiveness] = 0.3f;
                    player_stats[(int)attributes.vengeful] = 0.4f;

                    //fireball setup
                    sp1_seq = new control[2, 4] { { control.down, control.downright, control.right,control.p},
                                                   { control.down, control.downleft, control.left,control.p} };
                    //SPECIAL 2 MOVES
                    sp2_seq = new control[2, 4] { { control.right, control.upright, control.up,control.p },
                                                   { control.left, control.upleft, control.up,control.p } };
                    //super seq
                    scombo = new control[2, 4] { { control.left, control.right, control.left,control.p}, 
                                                   { control.right, control.left, control.right,control.p} };

                    super = new control[2, 4] { { control.down, control.dleft, control.left,control.k }, 
                                               { control.down, control.dright, control.right,control.k } };

                    fireball = new Special("fireball", sp1_seq);
                    flower = new Special("flower", sp2_seq);
                    superCombo = new Special("scombo", scombo);
                    superMove = new Special("super", super);

                    move_list.Add(fireball);
                    move_list.Add(flower);
                    move_list.Add(superCombo);
                    move_list.Add(superMove);

                    superComboSequence = new action[7] 
                    { 
                        action.kick, action.punch,
                        action.punch,action.punch,
                        action.punch,action.skick,action.spunch 
                    };

                break;

            #endregion STICKGIRL

            #region FOSFORO
                case "fosforo":
                    //fosforo can fire up to 4 flameballs at a time
                    MAX_PROJECTILE_COUNT = 4;
                    for (int x=0;x<MAX_PROJECTILE_COUNT;x++)
                    {
                        shot = new flameball("flameball", 1.2f, 5, 7, 40, (int)(scaleY),
                                                ProjectileType.headfire, (int)player_num);
                        bullets.Add(shot);
                    }

                    bullets2 = new List<projectile>();

                    // Ten fire projectiles for fosforo's super. ProcessSuper spreads their
                    // starting x positions across Game1.biggestWidth in ten equal steps.
                    for (int x=0;x<10;x++)
                    {
                        flame = new fire("fire",0,5,16,40, (int)(scaleY), ProjectileType.fireball, (int)player_num);
                        bullets2.Add(flame);
                    }

                    superTimer = new gtimer(8000);
                    player_stats[(int)attributes.speed] = 1.00f;
                    player_stats[(int)attributes.power] = 1.10f;
                    player_stats[(int)attributes.attack] = 0.40f;

                    player_stats[(int)attributes.aggressiveness] = 0.7f;
                    player_stats[(int)attributes.vengeful] = 1.0f;

                    //fireball setup
                    sp1_seq = new control[2, 4] { { control.down, control.downright, control.right,control.p},
                                                   { control.down, control.downleft, control.left,control.p} };
                    //SPECIAL 2 MOVES
                    sp2_seq = new control[2, 4] { { control.right, control.upright, control.up,control.p }, 
                                                   { control.left, control.upleft, control.up,control.p } };
                    //super seq
                    scombo = new control[2, 4] { { control.down, control.dright, control.left,control.p}, 
                                                   { control.down, control.dleft, control.right,control.p} };

                    super = new control[2, 4] { { control.up, control.upright, control.right,control.p }, 
                                               { control.up, control.upleft, control.left,control.p } };

                    fireball = new Special("fireball", sp1_seq);
                    superCombo = new Special("scombo", scombo);
                    superMove = new Special("super", super);

                    move_list.Add(fireball);
                    move_list.Add(superCombo);
                    move_list.Add(superMove);

                    superComboSequence = new action[6] 
                    { 
                        action.kick, action.punch,
                        action.spunch,action.punch,
                        action.kick,action.skick
                    };

                break;
            #endregion FOSFORO

            #region BILTO
                case "bilto":
                    // bilto fires one bazooka shot, built from the 400 base height.
                    special1
                        = new flameball("bazooka", 1.5f, 5, 15, 40, (int)scaleY,
                              ProjectileType.headfire, (int)player_num);
                    bullets.Add
                        (special1);

                    superTimer = new gtimer(10000);
                    player_stats[(int)attributes.speed] = 0.83f;
                    player_stats[(int)attributes.power] = 1.30f;
                    player_stats[(int)attributes.attack] = 0.52f;

                    player_stats[(int)attributes.aggressiveness] = 0.5f;
                    player_stats[(int)attributes.vengeful] = 0.3f;

                    //fireball setup
                    sp1_seq = new control[2, 4] { { control.down, control.downright, control.right,control.k},
                                                   { control.down, control.downleft, control.left,control.k} };
                    //SPECIAL 2 MOVES
                    sp2_seq = new control[2, 4] { { control.right, control.upright, control.up,control.p }, 
                                                   { control.left, control.upleft, control.up,control.p } };
                    //super seq
                    scombo = new control[2, 4] { { control.left, control.upleft, control.up,control.p}, 
                                                   { control.right, control.upright, control.up,control.p} };

                    // Both rows are the same, so this motion works whichever way bilto faces.
                    super = new control[2, 4] { { control.down, control.up, control.down,control.k }, 
                                               { control.down, control.up, control.down,control.k } };

                    fireball = new Special("fireball", sp1_seq);
                    superCombo = new Special("scombo", scombo);
                    superMove = new Special("super", super);

                    move_list.Add(fireball);
                    move_list.Add(superCombo);
                    move_list.Add(superMove);

                    superComboSequence = new action[4] 
                    { 
                        action.kick, action.punch,
                        action.spunch, action.spunch
                    };

                break;
            #endregion BILTO

            #region QUEEVE
                case "queeve":
                    special1 = new cube("cube", 1.5f, 5, 15, 40, (int)(scaleY*1.2),
                              ProjectileType.headfire, (int)player_num);
                    bullets.Add(special1);

                    bullets2 = new List<projectile>();
                    // ball becomes bullets2[0] and cone bullets2[1]; queeve's super launches both.
                    ball = new ball("ball", -2, 4, 7, 0, 1000, ProjectileType.fireball, (int)player_num);
                    bullets2.Add(ball);

                    cone = new cone("cone", 5, 10, 7, 0, 800, ProjectileType.fireball, (int)player_num);
                    bullets2.Add(cone);

                    // Only the vertical inset changes: (int)(400 × 0.36) = 144. The horizontal
                    // inset stays 133, so the second inset is (int)(133 × 0.7) = 93.
                    scalingYfactor = (int)(scaleX * 0.36);
                    scalingYfactor2 = scalingXfactor2 = (int)Math.Abs(scalingXfactor * 0.7);

                    superTimer = new gtimer(6000);
                    player_stats[(int)attributes.speed] = 1.20f;
                    player_stats[(int)attributes.power] = 1.10f;
                    player_stats[(int)attributes.attack] = 0.25f;

                    player_stats[(int)attributes.aggressiveness] = 0.10f;
                    player_stats[(int)attributes.vengeful] = 0.10f;

                    //fireball setup
                    sp1_seq = new control[2, 4] { { control.up, control.upright, control.right,control.p},
                                                   { control.up, control.upleft, control.left,control.p} };
                    //SPECIAL 2 MOVES
                    sp2_seq = new control[2, 3] { { control.down, control.up, control.p },
                                                   { control.down, control.up, control.p } };
                    //super seq
                    scombo = new control[2, 4] { { control.left, control.dleft, control.down,control.k}, 
                                                   { control.right, control.dright, control.down,control.k} };

                    super = new control[2, 4] { { control.down, control.dleft, control.left,control.p }, 
                                               { control.down, control.dright, control.right,control.p } };

                    // queeve's sp2_seq has three columns. The Length / 2 indexing in
                    // CheckSpecialEasy therefore reads columns 1 and 2 (6 / 2 − 2 = 1) for it,
                    // while a 2×4 table gives columns 2 and 3.
                    fireball = new Special("fireball", sp1_seq);
                    flower = new Special("dragon", sp2_seq);
                    superCombo = new Special("scombo", scombo);
                    superMove = new Special("super", super);

                    move_list.Add(fireball);
                    move_list.Add(flower);
                    move_list.Add(superCombo);
                    move_list.Add(superMove);
                    

                    superComboSequence = new action[9] 
                    { 
                        action.spunch,action.punch,
                        action.spunch,action.spunch,
                        action.kick,action.punch,
                        action.kick,action.spunch,
                        action.skick
                    };



                break;
            #endregion QUEEVE

            #region YAATOM
                case "yaatom":
                    //yaatom can fire up to x fireballs at a time
                    MAX_PROJECTILE_COUNT = 2;

                    // Two swords, matching MAX_PROJECTILE_COUNT = 2, each built from (int)(400 ×
                    // 1.1) = 440.
                    for (int x = 0; x < MAX_PROJECTILE_COUNT; x++)
                    {
                        shot = new projectile("sword", 1.8f, 13, 17, (int)(scaleX * 1.1f), ProjectileType.headfire, (int)player_num);
                        bullets.Add(shot);
                    }

                    bullets2 = new List<projectile>();
                    beam = new beam("beam", 2.0f, 4, 15, 0, 100, ProjectileType.fireball, (int)player_num);
                    bullets2.Add(beam);

                    // 466.67 wide; insets (int)(466.67 × 0.38) = 177 and (int)(177 × 0.7) = 123.
                    scaleY = scaleX = scaleX * 1.1666666f;

                    scalingYfactor = scalingXfactor = (int)(scaleX * 0.38);
                    scalingYfactor2 = scalingXfactor2 = (int)Math.Abs(scalingXfactor * 0.7);

                    superTimer = new gtimer(2000);

                    player_stats[(int)attributes.speed] = 1.10f;
                    player_stats[(int)attributes.power] = 1.50f;
                    player_stats[(int)attributes.attack] = 0.70f;

                    player_stats[(int)attributes.aggressiveness] = 0.75f;
                    player_stats[(int)attributes.vengeful] = 0.9f;

                    //fireball setup
                    sp1_seq = new control[2, 4] { { control.down, control.downright, control.right,control.p},
                                                   { control.down, control.downleft, control.left,control.p} };
                    //SPECIAL 2 MOVES
                    sp2_seq = new control[2, 4] { { control.up, control.upleft, control.left,control.p }, 
                                                   { control.up, control.upright, control.right,control.p } };
                    //super seq
                    scombo = new control[2, 4] { { control.up, control.upright, control.right,control.p}, 
                                                   { control.up, control.upleft, control.left,control.p} };

                    super = new control[2, 4] { { control.upleft, control.left, control.dleft,control.k }, 
                                               { control.upright, control.right, control.dright,control.k } };

                    fireball = new Special("fireball", sp1_seq);
                    superCombo = new Special("scombo", scombo);
                    superMove = new Special("super", super);

                    move_list.Add(fireball);
                    move_list.Add(superCombo);
                    move_list.Add(superMove);

                    superComboSequence = new action[3] 
                    { 
                        action.spunch, action.kick,
                        action.skick
                    };

                break;
            #endregion YAATOM

                // An unknown name only gets a default special1. No superTimer, move list, motion
                // tables or combo sequence are built for it.
                default:
                    special1 = new projectile();
                    break;
                
            }


            for (int x = 0; x < 20; x++)
                controller_state[x] = false;

        }

        public void UpDatePlayerNum(PlayerIndex newPNUM)
        {
            player_num = newPNUM;
        }

        /// <summary>
        /// Stops any playing fireball sound on every projectile in both pools. Entries whose sound
        /// is null are skipped, and bullets2 is skipped when it is null.
        /// </summary>
        public void StopFireballSoundFX()
        {
            foreach(projectile p in bullets)
            {
                if(p.myFireBallSound!=null)
                if(p.myFireBallSound.State==SoundState.Playing)
                p.myFireBallSound.Stop();
            }

            if(bullets2!=null)
            foreach(projectile p in bullets2)
            {
                if(p.myFireBallSound!=null)
                if(p.myFireBallSound.State==SoundState.Playing)
                p.myFireBallSound.Stop();
            }
        }

        /// <summary>
        /// Clears the match totals (wins, best combo, total score). score_now is not touched here;
        /// DestroyPlayer clears it.
        /// </summary>
        public void ResetScores()
        {
            wins = 0; //# of wins
            max_combo = 0;
            score_total = 0;
        }

        /// <summary>
        /// Returns the fighter to an unconfigured state between matches. It clears the name,
        /// deactivates the fighter, restores default health, power and power rate, stops supers,
        /// sounds and rumble, then disposes and empties both projectile pools and move_list so that
        /// a later CreatePlayer starts from empty lists. character becomes null, so nothing that
        /// builds paths or switches on the name should run until CreatePlayer sets it again.
        /// </summary>
        public void DestroyPlayer()
        {
            character = null;
            active = false;

            tint = Color.White;
            //RESET CHARACTER
            //DEFAULT
            health = 100;
            //combo rate
            PTIME_RATE = .013f;

            max_combo = 0;
            score_now = 0;
            v_Speed =0;

            supered = false;
            //individual power
            power = 150f;
            TAG = false;
            WIN = false;
            KO = false;
            myPitch = 0f;

            // superTimer is null for a fighter that never went through a named CreatePlayer
            // branch, hence the check.
            if(superTimer!=null)
            superTimer.StopTimer();

            superComboOn = false;
            SUPERMODE = false;
            
            StopFireballSoundFX();

            if(fInstance!=null)
            fInstance.Stop(true);

            // Stops rumble on this pad so that it does not continue after the fighter is removed.
            GamePad.SetVibration(player_num, 0f, 0f);


            foreach (projectile p in bullets)
            {
                if (p != null) p.Dispose();
            }
            bullets.Clear();

            
            if(bullets2!=null)
            {
                foreach (projectile p in bullets2)
                {
                    if (p != null) p.Dispose();
                }
                bullets2.Clear();
            }

            move_list.Clear();
        }

        ~player()
        {

        }

        /// <summary>
        /// Loads the character's sound effects from char_path + character + "\\sounds\\…", plus one
        /// block sound shared by all characters. A missing asset raises an exception, which is
        /// passed on to the caller.
        /// </summary>
        public void LoadSound()
        {
            try
            {
                die = Game1.content.Load<SoundEffect>(char_path + character + "\\sounds\\dying");
                hurtCue = Game1.content.Load<SoundEffect>(char_path + character + "\\sounds\\hurting");
                fire = Game1.content.Load<SoundEffect>(char_path + character + "\\sounds\\fireball");
                kickCue = Game1.content.Load<SoundEffect>(char_path + character + "\\sounds\\kick");
                punchCue = Game1.content.Load<SoundEffect>(char_path + character + "\\sounds\\punch");
                jumpCue = Game1.content.Load<SoundEffect>(char_path + character + "\\sounds\\jump");
                winCue = Game1.content.Load<SoundEffect>(char_path + character + "\\sounds\\win");
                blockingCue = Game1.content.Load<SoundEffect>("Content\\sounds\\fx\\blocksound");

            }
            catch (Exception distress)
            {
                throw distress; 
            }
            
        }//load sound

        public void Unactivate()
        {
            active = false;
        }

        /// <summary>
        /// orientation works as a sign: scaleX keeps its magnitude and takes the sign of
        /// orientation, so 400 with -1 becomes -400, and Facing is called afterwards. An
        /// orientation of 0 makes scaleX 0.
        /// </summary>
        public void SetPos(int X, int Y, int orientation)
        {
            this.spriteX = X;
            this.spriteY = Y;

            scaleX = Math.Abs(scaleX)*orientation; 
            Facing();
        }

        /// <summary>
        /// Moves without changing scale or facing.
        /// </summary>
        public void SetPos(int X, int Y)
        {
            this.spriteX = X;
            this.spriteY = Y;
        }

        //sound code for player objects...will need more work to make this better
        public void UpdateSounds(SoundBank sbank)
        {       //vocals
            // Plays SoundBank cues for the flags that SetState and UpdateSprite raise, and clears
            // each flag so that its cue plays once. kicked and skicked are not cleared here.
            if (jumped)
            {
                sbank.PlayCue("jump");
                jumped = false;
            }
                          

            //sound fx
            if (punched || spunched)
            {
                sbank.PlayCue("punch");
                punched = false; spunched = false;

            }
            if (kicked||skicked)
            {
            }
            if(hurting)
            {
                sbank.PlayCue("hurting");
                hurting = false;
            }
        }

        /// <summary>
        /// Builds the animations table, indexed by (int)action, from textures under char_path +
        /// character + "\\textures\\". It then reloads the sounds and loads every projectile,
        /// marking each as dead so that none is live at round start. The last Load argument follows
        /// the stats: run and punch use (int)(25 / speed), so speed 0.89 gives 28 and speed 1.2
        /// gives 20, while block uses (int)(10 × speed).
        /// </summary>
        public virtual void LoadTextures(GraphicsDevice device, ref ContentManager content)
        {
            // Twenty slots indexed by (int)action. Any slot that is not assigned below stays null.
            animations = new AnimatedTexture[20];

            AnimatedTexture RunTexture = new AnimatedTexture();
            AnimatedTexture JumpTexture = new AnimatedTexture();
            AnimatedTexture StandTexture = new AnimatedTexture();
            AnimatedTexture PunchTexture = new AnimatedTexture();
            AnimatedTexture SPunchTexture = new AnimatedTexture();
            AnimatedTexture KickTexture = new AnimatedTexture();
            AnimatedTexture SKickTexture = new AnimatedTexture();
            AnimatedTexture BlockTexture = new AnimatedTexture();
            AnimatedTexture DeathTexture = new AnimatedTexture();
            AnimatedTexture HurtTexture = new AnimatedTexture();
            AnimatedTexture StilljTexture = new AnimatedTexture();
            AnimatedTexture FallTexture = new AnimatedTexture();
            AnimatedTexture AirBTexture = new AnimatedTexture();
            AnimatedTexture Sp1Texture = new AnimatedTexture();
            AnimatedTexture Sp2Texture = new AnimatedTexture();
            AnimatedTexture ComboTexture = new AnimatedTexture();
            AnimatedTexture ComboTexture2 = new AnimatedTexture();
            AnimatedTexture WinTexture = new AnimatedTexture();

            //graphics
            RunTexture.Load(device, ref content, char_path + character + "\\textures\\run", 16, 4, 4, 
                            TextureType.Continuous, tint, (int)(25/player_stats[(int)attributes.speed]));

            JumpTexture.Load(device, ref content, char_path + character + "\\textures\\jump", 17, 4, 4, 
                             TextureType.Continuous, tint, 30);

            StandTexture.Load(device, ref content, char_path + character + "\\textures\\still", 16, 4, 4, 
                              TextureType.Continuous, tint, 30);

            PunchTexture.Load(device, ref content, char_path + character + "\\textures\\punch", 6, 3, 3,
                              TextureType.Once, tint, new Vector2(3,3), (int)(25 / player_stats[(int)attributes.speed]));

            SPunchTexture.Load(device, ref content, char_path + character + "\\textures\\spunch", 17, 4, 4,
                               TextureType.Once, tint, new Vector2(14, 15), (int)(25 / player_stats[(int)attributes.speed]));

            KickTexture.Load(device, ref content, char_path + character + "\\textures\\kick", 6, 3, 3,
                             TextureType.Once, tint, new Vector2(3, 3), (int)(35 / player_stats[(int)attributes.speed]));

            SKickTexture.Load(device, ref content, char_path + character + "\\textures\\skick", 17, 4, 4,
                              TextureType.Once, tint, new Vector2(13, 15), (int)(30 / player_stats[(int)attributes.speed]));

            BlockTexture.Load(device, ref content,   char_path + character + "\\textures\\block", 5, 3, 3,
                              TextureType.Hold, tint, (int)(10 * player_stats[(int)attributes.speed]));

            DeathTexture.Load(device, ref content,   char_path + character + "\\textures\\death", 17, 4, 4,
                              TextureType.Hold, tint, 50);

            HurtTexture.Load(device, ref content,    char_path + character + "\\textures\\hurt", 5, 3, 3,
                             TextureType.Once, tint, 40);

            StilljTexture.Load(device, ref content,   char_path + character + "\\textures\\stilljump", 7, 3, 3,
                               TextureType.Hold, tint, 30);

            FallTexture.Load(device, ref content,   char_path + character + "\\textures\\falling", 6, 3, 3,
                             TextureType.Continuous, tint, 30);

            AirBTexture.Load(device, ref content,   char_path + character + "\\textures\\airblock", 4, 3, 3,
                             TextureType.Hold, tint);

            Sp1Texture.Load(device, ref content,   char_path + character + "\\textures\\special1", 16, 4, 4,
                            TextureType.OnceHold, tint, 30);

            Sp2Texture.Load(device, ref content,   char_path + character + "\\textures\\special2", 16, 4, 4,
                            TextureType.Once, tint,new Vector2(2,11), 30);

            // The same combo sheet is loaded twice, with last arguments of 400 and 700. The first
            // copy serves the combo state and the second the sblock state.
            ComboTexture.Load(device, ref content,  char_path + character + "\\textures\\combo", 4, 3, 1,
                              TextureType.Combo, tint, new Vector2(0, 2), 400);

            ComboTexture2.Load(device, ref content,  char_path + character + "\\textures\\combo", 4, 3, 1,
                               TextureType.Combo, tint, new Vector2(0, 2), 700);

            WinTexture.Load(device, ref content,  char_path + character + "\\textures\\win", 37, 6, 6,
                            TextureType.Hold, tint, 50);

            animations[(int)action.run] = RunTexture;
            animations[(int)action.jump] = JumpTexture;
            animations[(int)action.stand] = StandTexture;
            animations[(int)action.punch] = PunchTexture;
            animations[(int)action.spunch] = SPunchTexture;
            animations[(int)action.kick] = KickTexture;
            animations[(int)action.skick] = SKickTexture;
            animations[(int)action.block] = BlockTexture;
            animations[(int)action.death] = DeathTexture;
            animations[(int)action.hurt] = HurtTexture;
            animations[(int)action.stillj] = StilljTexture;
            animations[(int)action.fall] = FallTexture;
            animations[(int)action.airb] = AirBTexture;
            animations[(int)action.sp1] = Sp1Texture;
            animations[(int)action.sp2] = Sp2Texture;
            animations[(int)action.combo] = ComboTexture;
            animations[(int)action.sblock] =ComboTexture2;
            animations[(int)action.win] = WinTexture;
        
             //sounds
            LoadSound();

            foreach (projectile p in bullets)
            {
                p.LoadTextures(device, ref content);
                p.projectile_state = projectile.paction.dead;
            }

            if (bullets2 != null)
            {
                foreach (projectile p in bullets2)
                {
                    p.LoadTextures(device, ref content);
                    p.projectile_state = projectile.paction.dead;
                }
            }

            // sp1 is marked not done so that UpdateSprite does not release a projectile before the
            // first special animation has played. death and win are started here so that they play
            // from their beginning when chosen.
            animations[(int)action.sp1].done = false;
            animations[(int)action.death].Start_Animation();
            animations[(int)action.win].Start_Animation();
        }

        /// <summary>
        /// Pauses or resumes the sound of every projectile in both pools; bullets2 is skipped when
        /// it is null.
        /// </summary>
        public void PauseSounds(bool pauseIt)
        {
            foreach(projectile p in bullets)
            {
                
                p.PauseSounds(pauseIt);
            }

            if(bullets2!=null)
            foreach (projectile p in bullets2)
            {
                
                p.PauseSounds(pauseIt);
            }
        }

        /// <summary>
        /// In practice mode, health is refilled to 100 on every call, whether or not it is still
        /// above 0, so a practice fighter never reaches KO. In any other mode, health at or below 0
        /// sets KO and plays the dying sound. Every damage path ends with this call.
        /// </summary>
        public void CheckHealth()
        {
            if (health > 0)
            {
                if (Game1.Gtype != GameType.Practice)
                {
                    //do nothing
                }
                else
                    health = 100;
            }
            else
            {
                if (Game1.Gtype != GameType.Practice)
                {
                    KO = true;
                    die.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                }
                else
                    health = 100;
            }
        }

        /// <summary>
        /// Predicate for List.FindIndex. It is true for a dead projectile, so UpdateSprite gets the
        /// first free slot, or -1 when all slots are live.
        /// </summary>
        public static bool ProjectileState(projectile pj)
        {
            if (pj.projectile_state == projectile.paction.dead)
                return true;
            return false;
        }

        /// <summary>
        /// Releases every bot control and its guard: all controls false, hold_done true (not
        /// guarding), and drop false.
        /// </summary>
        public void ClearAI()
        {
            for (int x = 0; x < controller_state.Length; x++)
            {
                controller_state[x] = false;
            }
            hold_done = true;
            drop = false;
        }

        /// <summary>
        /// Looping form of the bot decision. It spins until UpdateAI is set and ai_Speed_Counter
        /// has passed 900 − (difficulty × 75 − 27 × roster position), runs one decision pass much
        /// like the GameTime overload, and loops again. The only way out is a match victory. At
        /// difficulty 4 and roster position 2 the threshold is 900 − (300 − 54) = 654.
        /// </summary>
        public void AI_Processor()
        {
            while (true)
            {
                if (UpdateAI)
                {
                    // decider is 1 to 8. Below, decision1 is true when decider is at most
                    // difficulty + 1, so difficulty 3 gives 4 chances in 8.
                    Random rnum = new Random();
                    int decider = rnum.Next(1, 9);

                    // The counter and flag are reset only when the threshold is met; otherwise the
                    // loop goes round again without deciding anything.
                    if (ai_Speed_Counter >= 900 - (Game1.GameDifficulty * 75 - (27 * Game1.roster_Position)))
                    {
                        ai_Speed_Counter = 0;
                        UpdateAI = false;
                    }
                    else
                    {
                        continue;
                    }

                    // A bot left guarding drops its guard once the first human stops attacking.
                    if (!hold_done && !Game1.Humans[0].attacking)
                        hold_done = true;

                    for (int x = 0; x < controller_state.Length; x++)
                    {
                        controller_state[x] = false;
                    }

                    if (Game1.match_victory)
                        return;

                    bool decision1 = (decider <= Game1.GameDifficulty + 1);

                    // A hurt bot with at least 100 power may spend 100 to switch into the sblock
                    // state while keeping its guard up.
                    if (player_state == action.hurt && power >= 100 && decision1)
                    {
                        power -= 100;
                        hold_done = false;
                        controller_state[(int)control.pwrup] = true;
                        player_state = action.sblock;
                        aiHit = false;
                    }

                    // Movement and attack choices are made only after the current animation has
                    // finished.
                    if (action_done)
                    {
                        //find if opponent is facing either direction depending on which direction the bots


                        float el1_x = 0, el1_y = 0;
                        Game1.Humans[0].GetPosition(out el1_x, out el1_y);

                        float differential = Math.Abs((el1_x - spriteX));


                        if (el1_x < spriteX)
                        {
                            scaleX = -Math.Abs(scaleX);
                            Facing();
                        }
                        else
                        {
                            scaleX = Math.Abs(scaleX);
                            Facing();
                        }

                        // play_ability mixes damage taken and temperament: at full health with
                        // aggressiveness 0.5 it is (1 − 1 + 0.5) / 2 = 0.25. It sets the approach
                        // distance here and the attack band further down.
                        float play_ability = (1 - health / 100 + player_stats[(int)attributes.aggressiveness]) / 2;

                        if (decision1 && !aiHit)
                        {
                            // The bot walks toward a human on its left when the gap is above 225 /
                            // (play_ability + 0.1), which is about 643 at 0.25, or below the bot's
                            // own width. A bot under 30 health with aggressiveness under 0.5 walks
                            // away instead.
                            if (el1_x + Math.Abs(Game1.Humans[0].scaleX / 2) < spriteX &&
                                (differential > (225 / (play_ability + 0.1f)) || differential < Math.Abs(scaleX)))
                            {
                                if (health < 30 && player_stats[(int)attributes.aggressiveness] < 0.5f)
                                    controller_state[(int)control.right] = true;
                                else
                                    controller_state[(int)control.left] = true;
                            }
                            else if (el1_x - Math.Abs(Game1.Humans[0].scaleX / 2) > spriteX &&
                            (differential > (225 / (play_ability + 0.1f)) || differential < Math.Abs(scaleX)))
                            {
                                if (health < 30 && player_stats[(int)attributes.aggressiveness] < 0.5f)
                                    controller_state[(int)control.left] = true;
                                else
                                    controller_state[(int)control.right] = true;
                            }
                        }

                        // Projectiles are considered only when the human is within a vertical band
                        // around the bot and farther away horizontally than |scaleX × 4 × (1 −
                        // aggressiveness)|.
                        if (el1_y < spriteY + scaleY / 2 && el1_y > spriteY - (scaleY * 1.5)
                            && DistanceX(el1_x) > Math.Abs(scaleX * (4.0 * (1f - player_stats[(int)attributes.aggressiveness]))))
                        {
                            // A 250-power shot also sets supered, which in UpdateSprite can start
                            // a super. Unlike the GameTime overload, this pass creates the fire
                            // sound instance without playing it.
                            if (power >= 250 && p_count < MAX_PROJECTILE_COUNT && rnum.Next(4, 9) < Game1.GameDifficulty)
                            {
                                player_state = action.sp1;
                                animations[(int)action.sp1].Start_Animation();

                                if (fInstance == null || fInstance.State == SoundState.Stopped)
                                {
                                    fInstance = fire.CreateInstance();
                                    fInstance.Volume = Game1.soundFXVolume;
                                    fInstance.Pitch = myPitch;
                                    fInstance.Pan = Game1.soundFXPan;
                                    fInstance.IsLooped = false;
                                }

                                input_mode = false;
                                supered = true;
                            }
                            else if (power >= bullets[0].GetConsumption() && p_count < MAX_PROJECTILE_COUNT && rnum.Next(2, 9) < Game1.GameDifficulty)
                            {
                                player_state = action.sp1;
                                animations[(int)action.sp1].Start_Animation();

                                if (fInstance == null || fInstance.State == SoundState.Stopped)
                                {
                                    fInstance = fire.CreateInstance();
                                    fInstance.Volume = Game1.soundFXVolume;
                                    fInstance.Pitch = myPitch;
                                    fInstance.Pan = Game1.soundFXPan;
                                    fInstance.IsLooped = false;
                                }

                                input_mode = false;
                            }
                            else
                            {
                                // Otherwise a random control from indices 8 to 11 is pressed.
                                controller_state[rnum.Next(8, 12)] = true;
                            }
                        }

                        //jumping algorithms

                        if (decision1)
                        {
                            // Screen y grows downward here: gravity adds to vertical speed and the
                            // floor is the largest y. A human lower than a full height below the
                            // bot's y sets drop, and one more than half a height above makes the
                            // bot jump.
                            if (el1_y > spriteY + scaleY)
                            {
                                drop = true;
                            }
                            else if (el1_y < spriteY - scaleY / 2)
                            {
                                if (drop)
                                    drop = false;
                                controller_state[(int)control.up] = true;


                                // With at least 70 power, pwrup is added for a powered jump when
                                // spriteY − (1.2 × scaleY × power) / GRAVITY is still greater than
                                // the human's y.
                                if (power >= 70)
                                {
                                    if (spriteY - (scaleY * 1.2 * player_stats[(int)attributes.power]) / Game1.GRAVITY > el1_y)
                                        controller_state[(int)control.pwrup] = true;
                                }
                                else
                                {
                                    controller_state[rnum.Next(8, 12)] = true;
                                }
                            }
                        }

                        // Reaction to being hit: the bot jumps, adds pwrup above difficulty 3 when
                        // health is under 90, and moves toward the human if aggressiveness is
                        // above 0.6, away from it otherwise.
                        if (aiHit)
                        {
                            aiAttk = false;
                            aiHit = false;
                            if (Game1.GameDifficulty>3 && health<90) controller_state[(int)control.pwrup] = true;
                            controller_state[(int)control.up] = true;
                            if (el1_x < spriteX)
                            {
                                if (player_stats[(int)attributes.aggressiveness] > 0.6f)
                                    controller_state[(int)control.left] = true;
                                else
                                    controller_state[(int)control.right] = true;
                            }
                            else if (el1_x > spriteX)
                            {
                                if (player_stats[(int)attributes.aggressiveness] > 0.6f)
                                    controller_state[(int)control.right] = true;
                                else
                                    controller_state[(int)control.left] = true;
                            }
                        }

                        else if (Game1.Humans[0].bb2.Intersects(bb2))
                        {

                            // When the boxes overlap and the human is not attacking, the bot
                            // alternates two attacks chosen by the play_ability band; without
                            // decision1 it presses a random control from 0 to 5.
                            if (!Game1.Humans[0].attacking)
                            {

                                if (decision1)
                                {
                                    if (play_ability < 0.25)
                                    {
                                        if (aiAttk)
                                        {
                                            controller_state[(int)control.k] = true;
                                            Areleased = true;
                                            aiAttk = false;
                                        }
                                        else
                                        {
                                            controller_state[(int)control.p] = true;
                                            Xreleased = true;
                                            aiAttk = true;
                                        }
                                    }
                                    else if (play_ability < 0.5)
                                    {
                                        if (aiAttk)
                                        {
                                            controller_state[(int)control.p] = true;
                                            Xreleased = true;
                                            aiAttk = false;
                                        }
                                        else
                                        {
                                            controller_state[(int)control.k] = true;
                                            Areleased = true;
                                            aiAttk = true;
                                        }
                                    }
                                    else if (play_ability < 0.75)
                                    {
                                        if (aiAttk)
                                        {
                                            controller_state[(int)control.sp] = true;
                                            Yreleased = true;
                                            aiAttk = false;
                                        }
                                        else
                                        {
                                            controller_state[(int)control.p] = true;
                                            Xreleased = true;
                                            aiAttk = true;
                                        }
                                    }
                                    else
                                    {
                                        if (aiAttk)
                                        {
                                            controller_state[(int)control.sk] = true;
                                            Breleased = true;
                                            aiAttk = false;
                                        }
                                        else
                                        {
                                            controller_state[(int)control.k] = true;
                                            Areleased = true;
                                            aiAttk = true;
                                        }
                                    }
                                }
                                else
                                {
                                    controller_state[rnum.Next(0, 6)] = true;
                                }
                            }
                            else
                            {

                                // When the human is attacking at close range, the bot guards if
                                // decision1 holds and the two face opposite ways.
                                if (decision1 && facing_right != Game1.Humans[0].facing_right)
                                    hold_done = false;
                                else
                                    controller_state[rnum.Next(0, 6)] = true;
                            }
                        }

                        // The bot reacts to each live projectile from the first human whose
                        // facing_left equals the bot's facing_right; dead projectiles make it
                        // press a random control from 0 to 5.
                        if (Game1.Humans[0].p_count > 0 && decision1)
                        {
                            foreach (projectile p in Game1.Humans[0].bullets)
                            {
                                if (p.projectile_state == projectile.paction.live)
                                {
                                    if (p.facing_left == facing_right)
                                    {
                                        int result = rnum.Next(0, 2);

                                        if (result == 0)
                                            hold_done = false;

                                        else if (result == 1)
                                            controller_state[(int)control.up] = true;

                                        else drop = true;
                                    }
                                }
                                else
                                {
                                    controller_state[rnum.Next(0, 6)] = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Per-update bot decision, called from Update. It runs once ai_Speed_Counter passes its
        /// threshold and fills controller_state the way a pad would: it counters when hurt, turns
        /// toward the first human, approaches or retreats, fires or powers up at range, jumps or
        /// drops toward the human's height, reacts to being hit, attacks or guards at close range,
        /// and dodges live projectiles. UpdateSprite turns these flags into actions on the next
        /// step.
        /// </summary>
        public void AI_Processor(ref GameTime gt)
        {
            Random rnum = new Random();
            int decider = rnum.Next(1, 9);
            // The threshold shrinks with difficulty and roster position: difficulty 4 at position
            // 2 gives 450 − (300 − 54) = 204, and difficulty 6 at position 0 gives 450 − 450 = 0,
            // so a decision is made on every call. Until the threshold is met, the method returns
            // before anything is cleared, so the previous pass's controls stay held.
            if (ai_Speed_Counter >= 450-(Game1.GameDifficulty*75-(27*Game1.roster_Position))) 
                ai_Speed_Counter = 0;
            else
                return;


            // A bot left guarding drops its guard once the first human stops attacking.
            if (!hold_done && !Game1.Humans[0].attacking)
                hold_done = true;

            // All controls are cleared at the start of each pass, so afterwards only what this
            // pass sets is held.
            for (int x = 0; x < controller_state.Length; x++)
            {
                controller_state[x] = false;
            }

            // After the match is won, the controls stay cleared and nothing else is decided.
            if(Game1.match_victory)
                return;

            // decider is 1 to 8, so decision1 holds for difficulty + 2 of the 8 values: 5 in 8 at
            // difficulty 3, and always from difficulty 6.
            bool decision1 = (decider <= Game1.GameDifficulty + 2);

            // Hurt with 100 power, the bot pays for a power block: it scores 1000 and is launched
            // 20 up and 20 opposite the sign of scaleX, so a bot facing right (positive scaleX)
            // flies left.
            if (player_state == action.hurt && 
                power >= 100 && decision1)
            {
                power -= 100;
                hold_done = false;
                controller_state[(int)control.pwrup] = true;
                player_state = action.sblock;
                SBLOCKON = true;
                score_now += 1000;
                m_dSpriteHorizSpeed = -20f * (scaleX / Math.Abs(scaleX));
                m_dSpriteVertSpeed = -20f;
            }

            // Positioning and attack choices are made only after the current animation has
            // finished.
            if (action_done)
            {
                //find if opponent is facing either direction depending on which direction the bots


                float el1_x=0, el1_y=0;
                Game1.Humans[0].GetPosition(out el1_x, out el1_y);

                float differential = Math.Abs((el1_x - spriteX));


                // The bot always turns to face the first human, so scaleX's sign follows the
                // human's side.
                if (el1_x < spriteX)
                {
                    scaleX = -Math.Abs(scaleX);
                    Facing();
                }
                else
                {
                    scaleX = Math.Abs(scaleX);
                    Facing();
                }

                // Full health with aggressiveness 0.5 gives (1 − 1 + 0.5) / 2 = 0.25. This value
                // sets the approach distance and the attack bands below, and higher aggressiveness
                // pushes it up.
                float play_ability = (1 - health / 100 + player_stats[(int)attributes.aggressiveness]) / 2;

                if (decision1 && !aiHit)
                {
                    // Above difficulty 5, an aggressive bot (aggressiveness over 0.5) holds pwrup
                    // while moving, which raises its speed cap in UpdateSprite and trails.
                    if (Game1.GameDifficulty > 5 && player_stats[(int)attributes.aggressiveness] > 0.5)
                        controller_state[(int)control.pwrup] = true;
                    
                    // The bot walks toward a human on its left when the gap is above 225 /
                    // (play_ability + 0.1), about 643 at 0.25, or below the bot's width. A bot
                    // under 30 health with aggressiveness under 0.5 walks away instead.
                    if (el1_x + Math.Abs(Game1.Humans[0].scaleX / 2f) < spriteX &&
                    (differential > (225 / (play_ability + 0.1f)) || differential < Math.Abs(scaleX)))
                    {
                        if (health < 30 && player_stats[(int)attributes.aggressiveness] < 0.5f )
                            controller_state[(int)control.right] = true;
                        else
                            controller_state[(int)control.left] = true;
                    }
                    //find way around collision detection bug
                    else if (el1_x - Math.Abs(Game1.Humans[0].scaleX / 2f) > spriteX -Math.Abs(scaleX/3) &&
                    (differential > (225 / (play_ability + 0.1f)) || differential < Math.Abs(scaleX/2)))
                    {
                        // The right-side test moves the bot's edge left by a third of its width
                        // and uses half its width as the near limit, so it triggers at a slightly
                        // different spacing from the left-side test.
                        if (health < 30 && player_stats[(int)attributes.aggressiveness] < 0.5f )
                            controller_state[(int)control.left] = true;
                        else
                            controller_state[(int)control.right] = true;
                    }
                }

                // Ranged options apply only when the human's y lies between 1.5 heights above and
                // half a height below the bot's y and the horizontal distance exceeds |scaleX × 4
                // × (1 − aggressiveness)|: at width 400 and aggressiveness 0.75 that distance is
                // 400.
                if (el1_y < spriteY + scaleY / 2 && el1_y > spriteY - (scaleY * 1.5)
                        && DistanceX(el1_x) > Math.Abs(scaleX * (4.0 * (1f - player_stats[(int)attributes.aggressiveness]))))
                {
                    
                    //superCombo for yaatom
                    if (character.Equals("yaatom"))
                    {
                        // In single play above difficulty 6, yaatom spends 90 of at least 100
                        // power on a super once superTimer reports done, and sets SUPERMODE for
                        // ProcessSuper to launch the beam.
                        if (Game1.Gtype == GameType.Single && power >= 100 && Game1.GameDifficulty > 6 && superTimer.TimerDone())
                        {
                            power -= 90;     
                            gobjects.PlaySound(ref Game1.superCue, "super",ref Game1.SBank);
                            Game1.SuperON = true;

                            m_dSpriteHorizSpeed = 0;

                            SUPERMODE = true;

                            superTimer.StartTimer();
                            supered = true;
                        }
                    }
                    // rnum.Next(4, 9) returns 4 to 8, so this 250-power shot can only be chosen
                    // from difficulty 5 upward, and at difficulty 6 only for a roll of 4 or 5. It
                    // also sets supered, which lets UpdateSprite start a super.
                    if (power >= 250 && p_count<MAX_PROJECTILE_COUNT && rnum.Next(4, 9) < Game1.GameDifficulty)
                    {
                        player_state = action.sp1;
                        animations[(int)action.sp1].Start_Animation();

                        // A new fire sound instance is made and played only when none exists or
                        // the last one has stopped, so rapid specials do not stack sounds.
                        if (fInstance == null || fInstance.State == SoundState.Stopped)
                        {
                            fInstance = fire.CreateInstance();
                            fInstance.Volume = Game1.soundFXVolume;
                            fInstance.Pitch = myPitch;
                            fInstance.Pan = Game1.soundFXPan;
                            fInstance.IsLooped = false;
                            fInstance.Play();
                        }

                        input_mode = false;
                        supered = true;
                    }
                    else if (power >= bullets[0].GetConsumption()&& p_count < MAX_PROJECTILE_COUNT && rnum.Next(2, 9) < Game1.GameDifficulty)
                    {
                        // The cheaper shot needs the first bullet's consumption in power and
                        // rnum.Next(2, 9) below the difficulty: never at difficulty 2, always at
                        // 9. The projectile leaves when UpdateSprite sees the sp1 animation done.
                        player_state = action.sp1;
                        animations[(int)action.sp1].Start_Animation();

                        if (fInstance == null || fInstance.State == SoundState.Stopped)
                        {
                            fInstance = fire.CreateInstance();
                            fInstance.Volume = Game1.soundFXVolume;
                            fInstance.Pitch = myPitch;
                            fInstance.Pan = Game1.soundFXPan;
                            fInstance.IsLooped = false;
                            fInstance.Play();
                        }

                        input_mode = false;
                    }
                    else
                    {
                        // Otherwise a random control from indices 8 to 11 is pressed.
                        controller_state[rnum.Next(8, 12)] = true;
                    }
                }

                //jumping algorithms

                if (decision1)
                {
                    // Screen y grows downward here, so a human more than a third of the bot's
                    // height below it sets drop, and one at least half a height above makes the
                    // bot jump. Anything in between clears drop.
                    if (el1_y > spriteY + scaleY/3f)
                    {
                        drop = true;
                    }
                    else if (el1_y <= spriteY - scaleY / 2)
                    {
                        if (drop)
                            drop = false;
                        controller_state[(int)control.up] = true;


                        // With at least 70 power, pwrup is added for a powered jump when spriteY −
                        // (1.2 × scaleY × power) / GRAVITY is still greater than the human's y.
                        // With less power, a random control from indices 8 to 11 is pressed
                        // instead.
                        if (power >= 70)
                        {
                            if (spriteY - (scaleY * 1.2 * player_stats[(int)attributes.power]) / Game1.GRAVITY > el1_y)
                                controller_state[(int)control.pwrup] = true;
                        }
                        else
                        {
                            controller_state[rnum.Next(8, 12)] = true;
                        }
                    }
                    else
                        drop = false;
                }

                // Reaction to being hit: the bot jumps, adds pwrup above difficulty 3 when health
                // is under 90, and moves toward the human if aggressiveness is above 0.6, away
                // from it otherwise. aiAttk is reset so that the next attack pair starts over.
                if (aiHit)
                {
                    aiAttk = false;
                    aiHit = false;
                    if (Game1.GameDifficulty>3 && health<90) controller_state[(int)control.pwrup] = true;
                    controller_state[(int)control.up] = true;
                    if (el1_x < spriteX)
                    {
                        if (player_stats[(int)attributes.aggressiveness] > 0.6f)
                            controller_state[(int)control.left] = true;
                        else
                            controller_state[(int)control.right] = true;
                    }
                    else if (el1_x > spriteX)
                    {
                        if (player_stats[(int)attributes.aggressiveness] > 0.6f)
                            controller_state[(int)control.right] = true;
                        else
                            controller_state[(int)control.left] = true;
                    }
                }

                else if (Game1.Humans[0].bb2.Intersects(bb2))
                {

                    // Close range with the human not attacking is where the bot attacks; at
                    // difficulty 5 and above it always holds pwrup, and with it the power-based
                    // block break in OnCollision2.
                    if (!Game1.Humans[0].attacking)
                    {
                        if (Game1.GameDifficulty > 4)
                        {
                            if(Game1.GameDifficulty >6 || play_ability>0.5)
                                controller_state[(int)control.pwrup] = true;

                            // Outside a chain the bot opens with a kick. Inside one it presses a
                            // random control from indices 9 to 11 and sets all released flags so
                            // that whichever button it picked can start.
                            if (!comboOn)
                            {
                                controller_state[(int)control.k] = true;
                                controller_state[(int)control.pwrup] = true;
                                Areleased = true;
                            }
                            else
                            {
                                int sequence = rnum.Next(9, 12);

                                controller_state[rnum.Next(9, 12)] = true;
                                controller_state[(int)control.pwrup] = true;
                                Breleased = true;
                                Areleased = true;
                                Xreleased = true;
                                Yreleased = true;
                            }

                        }
                        else

                            if (play_ability < 0.25)
                            {
                                // Below difficulty 5, aiAttk alternates two attacks per
                                // play_ability band, starting from false: under 0.25 punch then
                                // kick, under 0.5 kick then punch, under 0.75 punch then super
                                // punch, and otherwise kick then super kick.
                                if (aiAttk)
                                {
                                    controller_state[(int)control.k] = true;
                                    Areleased = true;
                                    aiAttk = false;
                                }
                                else
                                {
                                    controller_state[(int)control.p] = true;
                                    Xreleased = true;
                                    aiAttk = true;
                                }
                            }
                            else if (play_ability < 0.5)
                            {
                                if (aiAttk)
                                {
                                    controller_state[(int)control.p] = true;
                                    Xreleased = true;
                                    aiAttk = false;
                                }
                                else
                                {
                                    controller_state[(int)control.k] = true;
                                    Areleased = true;
                                    aiAttk = true;
                                }
                            }
                            else if (play_ability < 0.75)
                            {
                                if (aiAttk)
                                {
                                    controller_state[(int)control.sp] = true;
                                    Yreleased = true;
                                    aiAttk = false;
                                }
                                else
                                {
                                    controller_state[(int)control.p] = true;
                                    Xreleased = true;
                                    aiAttk = true;
                                }
                            }
                            else
                            {
                                if (aiAttk)
                                {
                                    controller_state[(int)control.sk] = true;
                                    Breleased = true;
                                    aiAttk = false;
                                }
                                else
                                {
                                    controller_state[(int)control.k] = true;
                                    Areleased = true;
                                    aiAttk = true;
                                }
                            }


                        //AI harder Mode
                        if (power >= 300 && (Game1.GameDifficulty>5))
                        {
                            // Above difficulty 5, a full bar goes straight into the super combo,
                            // which empties power and sets Game1.SuperComboON.
                            superedC = false;
                            superComboOn = true;
                            power = 0;

                            gobjects.PlaySound(ref Game1.superCue, "super", ref Game1.SBank);
                            Game1.SuperComboON = true;
                        }

                        // pwrup is held for block breaks when play_ability is above 0.7 and
                        // difficulty × play_ability clears 5 with 200 power or 2 with 100 power;
                        // for example, 0.8 at difficulty 7 gives 5.6.
                        if (power >= 200 && (Game1.GameDifficulty * play_ability) > 5 && play_ability > 0.7)
                            controller_state[(int)control.pwrup] = true;
                        else
                            if (power >= 100 && (Game1.GameDifficulty * play_ability) > 2 && play_ability > 0.7)
                                controller_state[(int)control.pwrup] = true;
                                                
                    }
                    else
                    {

                        // When the human attacks at close range, a bot above difficulty 3 that
                        // passes decision1 and faces the opposite way guards; otherwise it presses
                        // a random control from 0 to 5.
                        if (decision1 && facing_right != Game1.Humans[0].facing_right && Game1.GameDifficulty > 3)
                            hold_done = false;
                        else
                            controller_state[rnum.Next(0, 6)] = true;
                    }
                }

                if (Game1.Humans[0].p_count > 0 && decision1)
                {
                    // Each live projectile from the first human whose facing_left equals this
                    // bot's facing_right triggers a reaction. Each dead one presses a random
                    // control from 0 to 5 instead.
                    foreach (projectile p in Game1.Humans[0].bullets)
                    {
                        if (p.projectile_state == projectile.paction.live)
                        {
                            if (p.facing_left == facing_right)
                            {
                                // Next(0, 3) picks one of the three reactions.
                                int result = rnum.Next(0, 3);

                                if (result == 0)
                                    hold_done = false;

                                else if (result == 1)
                                    controller_state[(int)control.up] = true;

                                else drop = true;
                            }
                        }
                        else
                        {
                            controller_state[rnum.Next(0, 6)] = true;
                        }
                    }
                }

            }
        }

        public bool CloseProximity(Point target)
        {
            bool close = false;
            return close;
        }

        public void GetPosition(out float x, out float y)
        {
            x = spriteX;
            y = spriteY;
        }

        /// <summary>
        /// Per-update entry point. It accumulates counters, runs the sprite step only once
        /// player_Speed_Counter reaches Game1.current_Object_speed, and then gathers input from the
        /// bot or the gamepad once the round is under way. During a super combo every control is
        /// cleared, so neither side can act while it plays.
        /// </summary>
        public void Update(ref GameState s, ref GameTime gt)
        {
            try
            {
                // Real time drives the sprite gate and the AI counter, while game time drives the
                // block-sound throttle.
                player_Speed_Counter += gt.ElapsedRealTime.Milliseconds;
                blockFXNow_Counter += gt.ElapsedGameTime.Milliseconds;

                if (blockFXNow_Counter > double.MaxValue)
                    blockFXNow_Counter = 0;

                // The block sound is allowed again 100 game milliseconds after it last played.
                if (!CanPlayBlockFX)
                {
                    if (blockFXNow_Counter > 100)
                    {
                        CanPlayBlockFX = true;
                        blockFXNow_Counter = 0;
                    }
                }


                ai_Speed_Counter += gt.ElapsedRealTime.Milliseconds;

                // At most one sprite step runs per call, and the counter restarts at 0, so time
                // beyond the threshold is dropped: with a threshold of 16 and 20 accumulated, one
                // step runs and 4 is lost.
                if (player_Speed_Counter >= Game1.current_Object_speed)
                {
                    player_Speed_Counter = 0;

                    if ((s == GameState.PlayGame || s == GameState.PreGame) && active)
                    {
                        // p_count is rebuilt from the projectiles' states before UpdateSprite
                        // compares it with MAX_PROJECTILE_COUNT.
                        p_count = 0;
                        foreach (projectile p in bullets)
                        {
                            p.Update(ref gt);
                            if (p.projectile_state == projectile.paction.live) p_count++;
                        }

                        if (bullets2 != null)
                            foreach (projectile p in bullets2)
                                p.Update(ref gt);

                        // The sprite step consumes the controls written on the previous call; this
                        // call's input is gathered below, after it.
                        UpdateSprite(ref gt);

                        input_timer.Update(ref gt);
                        attackWindow.Update(ref gt);
                        comboTimer.Update(ref gt);

                        // superTimer has to exist here, which only a named CreatePlayer branch
                        // guarantees.
                        superTimer.Update(ref gt);
                    }
                }
                // Input is read only outside pre-game and loading, while no super combo plays, and
                // once Game1.stimer reports done.
                if (s != GameState.PreGame
                 && s != GameState.Loading
                 && !Game1.SuperComboON
                 && Game1.stimer.TimerDone())
                {
                    // When this test fails, which covers humans and also a bot that is inactive,
                    // KO or in the pause menu, the gamepad for player_num is read instead.
                    if (AI && active && !KO && s != GameState.PauseMenu && !Game1.SuperComboON)
                    {
                        AI_Processor(ref gt);
                    }
                    else
                    {
                        //NOT A BOT
                        UpdateInput();
                    }
                }
                else if (Game1.SuperComboON)
                {
                    // A super combo clears every control, so the side that is not playing its
                    // sequence holds nothing.
                    for (int i = 0; i < controller_state.Length; i++)
                    {
                        controller_state[i] = false;
                    }
                }

            }
            catch (Exception e)
            {
                throw e;
            }
            
        }

        /// <summary>
        /// Moves horizontal speed one Game1.FRICTION toward zero and snaps anything within ±1 to 0.
        /// Both sign checks run in turn, so a small positive speed reduced below zero is then
        /// raised again in the same call only if it started negative; the final snap settles small
        /// values.
        /// </summary>
        public void SlowDown()
        {

            if (m_dSpriteHorizSpeed < 0f)
                m_dSpriteHorizSpeed += Game1.FRICTION;

            if (m_dSpriteHorizSpeed > 0f)
                m_dSpriteHorizSpeed -= Game1.FRICTION;

            if (m_dSpriteHorizSpeed <= 1 && m_dSpriteHorizSpeed >= -1)
                m_dSpriteHorizSpeed = 0;
        }

        /// <summary>
        /// Same steps as the parameterless SlowDown.
        /// </summary>
        public void SlowDown(ref GameTime gt)
        {

            if (m_dSpriteHorizSpeed < 0f)
                m_dSpriteHorizSpeed += Game1.FRICTION;

            if (m_dSpriteHorizSpeed > 0f)
                m_dSpriteHorizSpeed -= Game1.FRICTION;

            if (m_dSpriteHorizSpeed <= 1 && m_dSpriteHorizSpeed >= -1)
                m_dSpriteHorizSpeed = 0;
        }

        /// <summary>
        /// Uses if/else, so only one side applies per call, and it snaps to 0 within ±friction:
        /// with friction 2, a speed of 5 goes to 3, then to 1, which is inside ±2 and becomes 0.
        /// </summary>
        public void SlowDown(float friction)
        {

            if (m_dSpriteHorizSpeed < 0f)
                m_dSpriteHorizSpeed += friction;
            else
                if (m_dSpriteHorizSpeed > 0f)
                    m_dSpriteHorizSpeed -= friction;

            if (m_dSpriteHorizSpeed <= friction && m_dSpriteHorizSpeed >= -friction)
                m_dSpriteHorizSpeed = 0;
        }

        //all animation and accelaration implied / manual stuff are in here
        private void UpdateSprite(ref GameTime gt)
        {
            // One physics and state step. It resets the combo when comboTimer reports done,
            // advances the current animation, and, unless KO or winning, regenerates power and
            // turns controller_state into the next action in priority order: super combo playback,
            // motion input while the right trigger is held, normal attacks with movement and
            // jumps, and guarding. It ends by applying gravity and speed, clamping to the arena,
            // and rebuilding both boxes and playerinfo. add_speed is the per-step acceleration
            // factor used when running.
            float add_speed = 5f;
            // When the combo window lapses, the counter and the combo animation's position go back
            // to 0 and the timer restarts with its current limit, so a new chain starts from one
            // hit.
            if (comboTimer.TimerDone())
            {
                combo_counter = animations[(int)action.combo].combo_pos=0;
                comboTimer.StartTimer();
                comboOn = false;
            }
                
            // OldAnimation follows the state's animation, so trail clears later in the step act on
            // the animation that was just drawn.
            if (OldAnimation != animations[(int)player_state])
                OldAnimation = animations[(int)player_state];

            // hit is passed by ref so that the animation can change it. action_done then mirrors
            // whether this animation has finished, and the rest of the step waits on it.
            animations[(int)player_state].Update(ref hit, ref gt);
            action_done = animations[(int)player_state].done;

            // These states count as attacking, which the bot reads from the human to decide
            // between blocking and attacking.
            if (player_state == action.kick || player_state == action.punch ||
            player_state == action.spunch || player_state == action.skick ||
            player_state == action.super ||
            player_state == action.sp1 ||
            player_state == action.combo ||
            player_state == action.sblock)
            {
                attacking = true;
            }
            else
                attacking = false;

            // Death overrides every other state. The fighter only slides to a stop once on the
            // ground, and neither input nor power gain is processed.
            if (KO)
            {
                player_state = action.death;
                if (touching_ground)
                    SlowDown(ref gt);
            }
            else if (WIN && action_done && touching_ground)
            {

                // A winner ends any super and super combo, then plays the win animation once the
                // current action has finished on the ground.
                superTimer.StopTimer();
                superComboOn = false;
                SUPERMODE = false;

                player_state = action.win;

                shadowOn = false;
                SlowDown(ref gt);

            }
            else
            {
                
                // Friction applies on every grounded step, before input adds speed.
                if (touching_ground)
                    SlowDown(Game1.FRICTION);

                //PLAYER GAIN POWER CODE
                if (power < MAX_POWER && superTimer.TimerDone())
                {
                   
                    // Power regenerates only while below MAX_POWER and while superTimer reports
                    // done, so an active super pauses it. When Game1.superModeON is set, humans
                    // get a flat 10 per step on top.
                    if (Game1.superModeON && !AI)
                        power += 10;

                    // Regeneration per step is PTIME_RATE × elapsed game ms, doubled under 25
                    // health: with 0.013 and a 16 ms step that is about 0.42 against about 0.14
                    // otherwise.
                    if (health < 25)
                        power +=(PTIME_RATE * 2) * gt.ElapsedGameTime.Milliseconds;
                    else
                        power +=(PTIME_RATE * 0.65f) * gt.ElapsedGameTime.Milliseconds;

                    if (power < 0) power = 0;
                }
                // The clamp runs on every step, including after movement and attacks added power
                // on the previous step.
                if (power > MAX_POWER)
                    power = MAX_POWER;
                // A hurt fighter still guarding with pwrup, after SBLOCKON was set by a power
                // block, turns the hit into the sblock move. It is nudged 4 forward, plays the
                // punch sound, and SBLOCKON is consumed so the move starts only once.
                if (!hold_done && controller_state[(int)control.pwrup] && player_state == action.hurt)
                    if (SBLOCKON)
                    {
                        //X
                        if (facing_right)
                            m_dSpriteHorizSpeed += 4;
                        else
                            m_dSpriteHorizSpeed -= 4;

                        player_state = action.sblock;
                        animations[(int)player_state].Start_Animation();
                        animations[(int)player_state].done = false;

                        if (shadowOn)
                            OldAnimation.ClearShadows();
                        punchCue.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);

                        action_done = false;
                        Xreleased = false;

                        SBLOCKON = false;
                    }

                //SUPERCOMBO sequence
                if (superComboOn && animations[(int)player_state].done)
                {
                    // Each time the current animation finishes, the next action in
                    // superComboSequence starts and comboTimer restarts with 1500. When the index
                    // reaches the array length the combo ends and Game1.SuperComboON is cleared,
                    // which lets both sides read input again.
                    supered = false;

                    if (superComboIndex == superComboSequence.Length)
                    {
                        superComboIndex = 0;
                        superComboOn = false;
                        shadowOn = false;
                        Game1.SuperComboON = false;
                        comboTimer.StopTimer();
                    }
                    else
                    {
                        // From the third action onward the combo text is kept on, so the chain
                        // count shows during the sequence.
                        if (superComboIndex > 1)
                            comboOn = true;

                        shadowOn = true;

                        player_state = superComboSequence[superComboIndex];
                        animations[(int)player_state].Start_Animation();
                        animations[(int)player_state].done = false;
                        superComboIndex++;
                        comboTimer.Reset();
                        comboTimer.SetTimer(1500);
                        comboTimer.StartTimer();
                    }


                    // The hit flash's size and alpha are reset on each sequence step, so the flash
                    // that Draw grows and fades restarts for every hit of the combo.
                    Game1.hitTSize = Game1.normalSize;
                    Game1.hitAlpha = Game1.normalHAlpha;
                }
                else
                    if (input_mode && player_state != action.hurt && !superComboOn)
                    {


                        // Motions are only read on the ground. When Game1.EASY_MODE is 1,
                        // CheckSpecialEasy accepts a move's last two entries held together;
                        // otherwise CheckSpecial needs the whole sequence in order within
                        // input_timer.
                        if (touching_ground)
                        {
                            if (Game1.EASY_MODE == 1)
                                CheckSpecialEasy();
                            else
                                CheckSpecial();
                            SlowDown(Game1.FRICTION);

                            if (shadowOn)
                                OldAnimation.ClearShadows();

                            // The state is forced to stand on every step in input mode, so stick
                            // directions act as motion entries and not as running.
                            player_state = action.stand;

                            // A finished fireball motion starts the sp1 animation. input_mode is
                            // cleared here, so later steps take the normal branch, where the shot
                            // is released once sp1 reports done.
                            if (action_done && FIRE_PROJ && p_count < MAX_PROJECTILE_COUNT)
                            {
                                player_state = action.sp1;
                                animations[(int)player_state].Start_Animation();
                                animations[(int)player_state].done = false;
                                if (fInstance == null || fInstance.State == SoundState.Stopped)
                                {
                                    fInstance = fire.CreateInstance();
                                    fInstance.Volume = Game1.soundFXVolume;
                                    fInstance.Pitch = myPitch;
                                    fInstance.Pan = Game1.soundFXPan;
                                    fInstance.IsLooped = false;
                                    fInstance.Play();
                                }
                                input_mode = false;
                                FIRE_PROJ = false;
                            }
                            else if (action_done && SPECIAL2ON)
                            {
                                // dragon launches the fighter 20 upward and 2 forward and plays
                                // the sp2 animation.
                                m_dSpriteVertSpeed -= 20;

                                if (facing_right)
                                {
                                    m_dSpriteHorizSpeed += 2;
                                }
                                else
                                {
                                    m_dSpriteHorizSpeed -= 2;
                                }

                                player_state = action.sp2;
                                animations[(int)player_state].Start_Animation();
                                animations[(int)player_state].done = false;

                                jumpCue.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                                input_mode = false;
                                SPECIAL2ON = false;
                            }
                            else if (action_done && SLIDEON)
                            {
                                // slide gives a burst of 25 in the facing direction and plays the
                                // sp2 animation; friction then slows it on later grounded steps.
                                int MULTIPLIER = 30;
                                //graphics quality
                                MULTIPLIER = 25;

                                if (facing_right)
                                {
                                    m_dSpriteHorizSpeed += MULTIPLIER;
                                }
                                else
                                {
                                    m_dSpriteHorizSpeed -= MULTIPLIER;
                                }

                                player_state = action.sp2;
                                animations[(int)player_state].Start_Animation();
                                animations[(int)player_state].done = false;

                                jumpCue.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                                input_mode = false;
                                SLIDEON = false;
                            }
                        }

                    }
                    else if (hold_done && action_done)
                    {
                        //xbox's A button
                        if (controller_state[(int)control.k]  && Areleased)
                        {
                            // Each button attack plays the swing sound, adds POWERUP_RATE while
                            // below the cap, switches state with old trails cleared, restarts its
                            // animation, and plays a voice cue only if none is already playing.
                            // Clearing action_done and the button's released flag makes the next
                            // attack wait for both the animation and a new press.
                            Game1.slashSFX.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                            if (power < MAX_POWER) 
                                power += POWERUP_RATE;

                            player_state = action.kick;
                            if (shadowOn)
                                OldAnimation.ClearShadows();
                            animations[(int)player_state].done = false;
                            animations[(int)player_state].Start_Animation();
                            if (charInstance == null || charInstance.State == SoundState.Stopped)
                            {
                                charInstance = kickCue.CreateInstance();
                                charInstance.Volume = Game1.soundFXVolume;
                                charInstance.Pitch = myPitch;
                                charInstance.Pan = Game1.soundFXPan;
                                charInstance.IsLooped = false;
                                charInstance.Play();
                            }
                            action_done = false;
                            Areleased = false;
                        }
                        else if (controller_state[(int)control.sk] && Breleased)
                        {
                            Game1.slashSFX.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                            if (power < MAX_POWER) 
                                power += POWERUP_RATE;

                            player_state = action.skick;
                            if (shadowOn)
                                OldAnimation.ClearShadows();
                            animations[(int)player_state].done = false;
                            animations[(int)player_state].Start_Animation();
                            if (charInstance == null || charInstance.State == SoundState.Stopped)
                            {
                                charInstance = kickCue.CreateInstance();
                                charInstance.Volume = Game1.soundFXVolume;
                                charInstance.Pitch = myPitch;
                                charInstance.Pan = Game1.soundFXPan;
                                charInstance.IsLooped = false;
                                charInstance.Play();
                            }
                            action_done = false;
                            Breleased = false;
                        }
                        else if (controller_state[(int)control.p]&& Xreleased)
                        {
                            Game1.slashSFX.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                            if (power < MAX_POWER) 
                                power += POWERUP_RATE;

                            // A punch while comboTimer is still running after at least one counted
                            // hit becomes the combo action and advances the combo animation's
                            // position instead of restarting a punch.
                            if (!comboTimer.TimerDone() && combo_counter > 0)
                            {
                                player_state = action.combo;
                                animations[(int)action.combo].combo_pos++;
                            }
                            else
                            {
                                player_state = action.punch;
                                animations[(int)player_state].Start_Animation();
                            }
                            



                            if (shadowOn)
                                OldAnimation.ClearShadows();
                            animations[(int)player_state].done = false;
                            if (charInstance == null || charInstance.State == SoundState.Stopped)
                            {
                                charInstance = punchCue.CreateInstance();
                                charInstance.Volume = Game1.soundFXVolume;
                                charInstance.Pitch = myPitch;
                                charInstance.Pan = Game1.soundFXPan;
                                charInstance.IsLooped = false;
                                charInstance.Play();
                            }
                            action_done = false;
                            Xreleased = false;
                        }
                        else if (controller_state[(int)control.sp]  && Yreleased)
                        {
                            Game1.slashSFX.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                            if (power < MAX_POWER) 
                                power += POWERUP_RATE;

                            player_state = action.spunch;
                            if (shadowOn)
                                OldAnimation.ClearShadows();
                            animations[(int)player_state].done = false;
                            animations[(int)player_state].Start_Animation();
                            if (charInstance == null || charInstance.State == SoundState.Stopped)
                            {
                                charInstance = punchCue.CreateInstance();
                                charInstance.Volume = Game1.soundFXVolume;
                                charInstance.Pitch = myPitch;
                                charInstance.Pan = Game1.soundFXPan;
                                charInstance.IsLooped = false;
                                charInstance.Play();
                            }
                            action_done = false;
                            Yreleased = false;
                        }


                        // Everything below runs only on steps where no attack was started above.
                        if (action_done)
                        {
                            // The super combo needs superedC and a full bar and empties power. The
                            // plain super needs supered, 250 power and superTimer done; it costs
                            // 250, stops horizontal motion and starts superTimer, which pauses
                            // power regeneration.
                            if (superedC && power >= MAX_POWER)
                            {
                                superedC = false;
                                superComboOn = true;
                                power = 0;

                                gobjects.PlaySound(ref Game1.superCue,"super",ref Game1.SBank);
                                Game1.SuperComboON = true;
                            }
                            else if (supered && power >= 250 && superTimer.TimerDone())
                            {
                                power -= 250;
                                gobjects.PlaySound(ref Game1.superCue,"super",ref Game1.SBank);
                                Game1.SuperON = true;
                                m_dSpriteHorizSpeed = 0;

                                //it triggers the growth animation
                                if (character.ToLower().Equals("bigguy"))
                                {
                                    // bigguy's super plays the growth sound and sets the run
                                    // animation's timer to 70; ProcessSuper reverses this when the
                                    // super ends.
                                    Game1.growSFX.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                                    animations[(int)action.run].anim_timer.SetTimer(70);
                                }
                                
                                
                                SUPERMODE = true;

                                superTimer.StartTimer();
                            }

                            // When the sp1 animation has finished, one projectile is released from
                            // the first dead slot, provided fewer than MAX_PROJECTILE_COUNT are
                            // live. sp1.done is then cleared, so the same finish cannot release a
                            // second shot.
                            if (animations[(int)action.sp1].done)
                            {
                                if (p_count < MAX_PROJECTILE_COUNT)
                                {
                                       

                                    // -1 means every slot is live, and the range check below then
                                    // skips firing. A slot beyond MAX_PROJECTILE_COUNT is also
                                    // skipped.
                                    int firePos = bullets.FindIndex(ProjectileState);

                                    if (firePos >= 0 && firePos < MAX_PROJECTILE_COUNT)
                                    {

                                        if (controller_state[(int)control.pwrup])
                                        {
                                            // The powered shot needs and takes three times the
                                            // consumption.
                                            if (power >= bullets[0].p_energy_consumption*3)
                                            {
                                                bullets[firePos].Fire(new Rectangle((int)spriteX, (int)spriteY, 
                                                                      (int)scaleX, (int)scaleY), bullets[0].MaxSpeed*2,
                                                                      facing_right, true, supered);
                                                power -= bullets[0].p_energy_consumption * 3;
                                            }
                                            else
                                            {
                                                // Holding pwrup without enough power still fires,
                                                // but at normal speed and without the powered flag,
                                                // and nothing extra is taken.
                                                bullets[firePos].Fire(new Rectangle((int)spriteX, (int)spriteY,
                                                                      (int)scaleX, (int)scaleY), bullets[0].GetMaxSpeed(),
                                                                      facing_right, false, supered);
                                            }
                                        }
                                        else
                                        {
                                            bullets[firePos].Fire(new Rectangle((int)spriteX, (int)spriteY,
                                                                  (int)scaleX, (int)scaleY), bullets[0].GetMaxSpeed(),
                                                                  facing_right, false, supered);
                                        }
                                        FIRE_PROJ = false;
                                    }
                                }

                                animations[(int)action.sp1].done = false;
                            }

                            // The sp2 move costs the first bullet's consumption once its animation
                            // finishes, but only when that much power is available; otherwise it
                            // costs nothing.
                            if (animations[(int)action.sp2].done)
                            {
                                if (power >= bullets[0].GetConsumption())
                                {
                                    power -= bullets[0].GetConsumption();
                                }

                                animations[(int)action.sp2].done = false;
                            }

                            // Holding pwrup with at least 1 power raises the speed cap from speed
                            // × elapsed / 0.8 to speed × elapsed / 0.5: at speed 1 and 16 ms, from
                            // 20 to 32. It drains 1 power per step while the stick is off centre
                            // and turns trails on.
                            if (controller_state[(int)control.pwrup] && power >= 1)
                            {
                                gobjects.PlaySound(ref Game1.airSoundCue, "rush", 
                                                   ref Game1.SBank, true);
                                    MaxSpeed = (int)((player_stats[(int)attributes.speed] * gt.ElapsedGameTime.Milliseconds) / 0.5);

                                if (x_left != 0) power--;
                                    shadowOn = true;
                            }
                            else
                            {
                                //STANDARD SPEED BY CHARACTER
                                MaxSpeed = (int)((player_stats[(int)attributes.speed] * gt.ElapsedGameTime.Milliseconds) / 0.8);

                                // Without the dash, any trails on the previous animation are
                                // cleared and no longer drawn.
                                OldAnimation.ClearShadows();
                                shadowOn = false;
                            }


                            //no else/if conditions...need to apply momentum
                            if (controller_state[(int)control.right])
                            {
                                // Running also gains power, PTIME_RATE × elapsed: about 0.21 per
                                // 16 ms step at the default rate, on top of regeneration.
                                power += (PTIME_RATE * 1) * gt.ElapsedGameTime.Milliseconds;
                                
                                // On the water stage, one shared bubbles instance is created on
                                // the first move and replayed on later moves whenever it has
                                // stopped.
                                if (((bg)Game1.current_bg).ToString().Equals("water"))
                                {
                                    if (Game1.myLevelSoundFX == null)
                                    {
                                        Game1.myLevelSoundFX = Game1.bubblesSoundFX.CreateInstance();
                                        Game1.myLevelSoundFX.Volume = Game1.soundFXVolume;
                                        Game1.myLevelSoundFX.Pitch = Game1.soundFXPitch;

                                        Game1.myLevelSoundFX.Pan = Game1.soundFXPan;
                                        Game1.myLevelSoundFX.IsLooped = false;
                                    }
                                    else
                                    {
                                        if (Game1.myLevelSoundFX.State==SoundState.Stopped) Game1.myLevelSoundFX.Play();
                                    }
                                }
                                
                                facing_right = true;
                                facing_left = false;
                                if (touching_ground)
                                {
                                    player_state = action.run;

                                    // Giant bigguy's footsteps use one shared instance that is
                                    // created once and replayed whenever it has stopped.
                                    if (SUPERMODE && character.Equals("bigguy"))
                                    {
                                        if (Game1.mybigStepsSoundFX == null)
                                        {
                                            Game1.mybigStepsSoundFX = Game1.bigStepsSFX.CreateInstance();
                                            Game1.mybigStepsSoundFX.Volume = Game1.soundFXVolume;
                                            Game1.mybigStepsSoundFX.Pitch = Game1.soundFXPitch;

                                            Game1.mybigStepsSoundFX.Pan = Game1.soundFXPan;
                                            Game1.mybigStepsSoundFX.IsLooped = false;
                                        }
                                        else
                                        {
                                            if (Game1.mybigStepsSoundFX.State == SoundState.Stopped) Game1.mybigStepsSoundFX.Play();
                                        }
                                    }
                                }
                                    
                                if (OldAnimation != animations[(int)player_state] && shadowOn)
                                    OldAnimation.ClearShadows();

                                // Speed grows by 5 × FRICTION per step and is cut to MaxSpeed, so
                                // top speed follows the speed stat and the frame time.
                                m_dSpriteHorizSpeed += add_speed * Game1.FRICTION;

                                if (m_dSpriteHorizSpeed > MaxSpeed)
                                    m_dSpriteHorizSpeed = (int)MaxSpeed;
                                // Turning right makes scaleX positive, which draws the sprite
                                // unflipped and keeps the box math in OnCollision3 consistent.
                                if (scaleX < 0)
                                {
                                    scaleX *= -1;
                                }
                                

                            }
                            else if (controller_state[(int)control.left])
                            {
                                // Running left gains power at the same rate as running right.
                                power += (PTIME_RATE * 1) * gt.ElapsedGameTime.Milliseconds;

                                if (((bg)Game1.current_bg).ToString().Equals("water"))
                                {
                                    if (Game1.myLevelSoundFX == null)
                                    {
                                        Game1.myLevelSoundFX = Game1.bubblesSoundFX.CreateInstance();
                                        Game1.myLevelSoundFX.Volume = Game1.soundFXVolume;
                                        Game1.myLevelSoundFX.Pitch = Game1.soundFXPitch;

                                        Game1.myLevelSoundFX.Pan = Game1.soundFXPan;
                                        Game1.myLevelSoundFX.IsLooped = false;
                                    }
                                    else
                                    {
                                        if (Game1.myLevelSoundFX.State == SoundState.Stopped) Game1.myLevelSoundFX.Play();
                                    }
                                }

                                facing_right = false;
                                facing_left = true;

                                if (touching_ground)
                                {
                                    player_state = action.run;

                                    if (SUPERMODE && character.Equals("bigguy"))
                                    {
                                        if (Game1.mybigStepsSoundFX == null)
                                        {
                                            Game1.mybigStepsSoundFX = Game1.bigStepsSFX.CreateInstance();
                                            Game1.mybigStepsSoundFX.Volume = Game1.soundFXVolume;
                                            Game1.mybigStepsSoundFX.Pitch = Game1.soundFXPitch;

                                            Game1.mybigStepsSoundFX.Pan = Game1.soundFXPan;
                                            Game1.mybigStepsSoundFX.IsLooped = false;
                                        }
                                        else
                                        {
                                            if (Game1.mybigStepsSoundFX.State == SoundState.Stopped) Game1.mybigStepsSoundFX.Play();
                                        }
                                    }
                                }
                                if (OldAnimation != animations[(int)player_state] && shadowOn)
                                    OldAnimation.ClearShadows();

                                // Mirror of running right: speed falls by 5 × FRICTION per step
                                // down to −MaxSpeed, and scaleX is made negative.
                                m_dSpriteHorizSpeed -= add_speed * Game1.FRICTION;
                                if (m_dSpriteHorizSpeed < -MaxSpeed)
                                    m_dSpriteHorizSpeed = (int)-MaxSpeed;
                                if (scaleX > 0)
                                {
                                    scaleX *= -1;
                                }
                                

                            }//left
                            else if (x_left == 0 && touching_ground)
                            {
                                // With the stick centred on the ground, the fighter slows and
                                // returns to standing, except during the sblock move.
                                SlowDown(Game1.FRICTION);
                                if (shadowOn)
                                    OldAnimation.ClearShadows();

                                if (player_state != action.sblock) player_state = action.stand;
                            }


                            // A jump needs the ground, no guard and no motion input. The pad's up
                            // and the d-pad's up both set up.
                            if (controller_state[(int)control.up] && touching_ground)
                            {
                                if (touching_ground && player_state != action.block && !input_mode)
                                {
                                    jumpCue.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);

                                    if(controller_state[(int)control.pwrup]&& power >= P_JUMP_DRAIN)
                                    {
                                        // With a power stat of 1.1, a powered jump is 27 × 1.1 =
                                        // 29.7 for 70 power, against 20 × 1.1 = 22 without.
                                        JumpStrength = (float)(27.00 * player_stats[(int)attributes.power]);
                                        power -= P_JUMP_DRAIN;
                                    }
                                    else
                                    {
                                        JumpStrength = (float)(20.00 * player_stats[(int)attributes.power]);
                                    }

                                    // A moving jump plays the jump animation and a standing one
                                    // plays stilljump; both subtract the same impulse.
                                    if (m_dSpriteHorizSpeed != 0)
                                    {
                                        //FORWARD OR BACKWARD
                                        m_dSpriteVertSpeed -= JumpStrength;
                                        player_state = action.jump;


                                        if (shadowOn)
                                            OldAnimation.ClearShadows();
                                        animations[(int)player_state].Start_Animation();
                                        jumped = true;
                                    }
                                    else
                                    {
                                        m_dSpriteVertSpeed -= JumpStrength;
                                        player_state = action.stillj;

                                        if (shadowOn)
                                            OldAnimation.ClearShadows();
                                        animations[(int)player_state].Start_Animation();
                                        jumped = true;
                                    }
                                }
                            }


                        }


                        // Pressing block while not already guarding restarts both guard animations
                        // and sets hold_done false. Later steps take the guard branch until
                        // UpdateInput sees the right shoulder released.
                        if (controller_state[(int)control.blk] && hold_done)
                        {
                            animations[(int)action.block].Start_Animation();

                            animations[(int)action.airb].Start_Animation();
                            hold_done = false;
                            
                            action_done = false;

                        }
                    }

                    else if (!hold_done)//if action button is pressed
                    {
                        // While guarding, pwrup with 50 power only shows the rush trail; nothing
                        // is spent here. On the ground the state is block with friction, and in
                        // the air it is airb.
                        if (controller_state[(int)control.pwrup] && power >= 50)
                        {
                            gobjects.PlaySound(ref Game1.airSoundCue, "rush", ref 
                                               Game1.SBank, true);
                            shadowOn = true;
                        }
                        else
                            shadowOn = false;

                        if (touching_ground)
                        {
                            player_state = action.block;
                            SlowDown(Game1.FRICTION);
                        }
                        else
                            player_state = action.airb;

                        // A human may turn while guarding, which matters because a guard only
                        // holds against attacks from the facing side.
                        if (!AI)
                        {
                            if (controller_state[(int)control.right])
                            {
                                if (scaleX < 0)
                                    scaleX *= -1;

                                Facing();
                            }
                            else if (controller_state[(int)control.left])
                            {
                                if (scaleX > 0)
                                    scaleX *= -1;
                                Facing();
                            }
                        }
                    }
            }

            // Rumble set by hits is stopped on every step, so any vibration lasts until the next
            // sprite step at most.
            GamePad.SetVibration(player_num, 0, 0);

            // The right stick's vertical tilt moves the shared quadEffect view along z by 0.1 per
            // step in either direction.
            if (y_right > 0)
            {

                Game1.quadEffect.View *= Matrix.CreateTranslation(0, 0, .1f);
            }
            else if (y_right < 0)
            {
                Game1.quadEffect.View *= Matrix.CreateTranslation(0, 0, -.1f);
            }
            // Any vertical speed counts as airborne; the floor clamp below is the only place that
            // sets touching_ground again.
            if(m_dSpriteVertSpeed!=0)
            {
                touching_ground = false;
            }
            // Descending while not guarding or acting switches to the falling animation, which
            // restarts once per fall thanks to reset_jump_fall.
            if (m_dSpriteVertSpeed > 0 && (!touching_ground) && hold_done && action_done)
            {
                player_state = action.fall;

                if (reset_jump_fall)
                {
                    if (shadowOn)
                        OldAnimation.ClearShadows();
                    animations[(int)action.fall].Start_Animation();
                    reset_jump_fall = false;
                }

            }


            // Gravity is applied in steps. Real milliseconds build v_Speed while airborne, and
            // each time it reaches 32.66667 one GRAVITY is added and the counter restarts, so at
            // 20 ms per step gravity lands on every second step and leftover time is dropped.
            if (!touching_ground)
                v_Speed += gt.ElapsedRealTime.Milliseconds;

            if (v_Speed >= 32.66667)
            {
                m_dSpriteVertSpeed += Game1.GRAVITY;
                v_Speed = 0;
            }


            // Speeds are applied once per sprite step, so distance per second depends on how often
            // the step runs.
            spriteX += m_dSpriteHorizSpeed;
            spriteY += m_dSpriteVertSpeed;

            //the below cordinate updates should be done in physics
            int bx = (int)(Game1.xbound - (int)Math.Abs((scaleX/3f) + scaleX)),
                bx_other_side = (int)Game1.left_xbound - (int)Math.Abs(scaleX / 4f),
                fy = (int)(Game1.level_floor - (scaleY / 2f)),
                ty = (int)Game1.top_ybound;
            
            // With width 400, the right limit is Game1.xbound − |400 / 3 + 400| = xbound − 533 and
            // the left limit is left_xbound − 100. The same values hold for −400, since both terms
            // share the sign.
            if (spriteX > bx)
                spriteX = bx; //x bound

            else
                if (spriteX < bx_other_side) spriteX = bx_other_side;
 
            // The floor is level_floor − scaleY / 2, so 200 above it for height 400. Landing
            // zeroes vertical speed, marks the ground, and arms the next fall animation.
            if (spriteY > fy)
            {
                spriteY = fy;
                touching_ground = true;
                reset_jump_fall = true;
                m_dSpriteVertSpeed = 0;
            }

            else if (spriteY < ty)
                spriteY = ty;

            // moving drives the pushing in OnCollision3 and the bubbles in Draw.
            moving = false; if (m_dSpriteHorizSpeed != 0) moving = true;

            // Both boxes use |scaleX|, so facing left does not give them negative width; the
            // second set of insets is larger and makes the narrower box.
            bb2.Min = new Vector3(spriteX + scalingXfactor2, spriteY + scalingYfactor2, 0);
            bb2.Max = new Vector3(spriteX + Math.Abs(scaleX) - scalingXfactor2, spriteY + scaleY - scalingYfactor2, 0);

            bb.Min = new Vector3(spriteX + scalingXfactor, spriteY + scalingYfactor, 0);
            bb.Max = new Vector3(spriteX + Math.Abs(scaleX) - scalingXfactor, spriteY + scaleY - scalingYfactor, 0);

            //playeinfo is required for data processing..dont touch!!
            playerinfo.X = (int)spriteX;
            playerinfo.Y = (int)spriteY;

            // A negative scaleX draws the sprite mirrored. playerinfo is the rectangle that
            // DrawFrame and DrawQuad receive.
            if (scaleX < 0) facing = SpriteEffects.FlipHorizontally;
            else facing = SpriteEffects.None;

            playerinfo.Width = Math.Abs((int)scaleX);
            playerinfo.Height = (int)scaleY;

        }


        /// <summary>
        /// Forces an action from outside. It sets the matching sound flags for UpdateSounds and KO
        /// for death, then restarts that animation and runs one Update on it so that action_done is
        /// right at once. An action without a case leaves player_state unchanged but still restarts
        /// its animation.
        /// </summary>
        public void SetState(action pstate, ref GameTime gt)
        {
            switch (pstate)
            {
                
                case action.punch:
                    player_state = action.punch;
                    punched = true;
                    break;
                case action.kick:
                    player_state = action.kick;
                    kicked = true;
                    break;
                case action.block:
                    player_state = action.block;
                    break;
                case action.jump:
                    player_state = action.jump;
                    jumped = true;
                    break;
                case action.run:
                    player_state = action.run;
                    break;
                case action.stand:
                    player_state = action.stand;
                    break;
                case action.super:
                    player_state = action.super;
                    break;
                case action.death:
                    player_state = action.death;
                    KO = true;
                    break;
                case action.spunch:
                    player_state = action.spunch;
                    break;
                case action.skick:
                    player_state = action.skick;
                    break;
                case action.hurt:
                    player_state = action.hurt;
                    break;
                    

            }

            animations[(int)player_state].Start_Animation();
            animations[(int)player_state].done = false;
            animations[(int)player_state].Update(ref hit, ref gt);
            action_done = animations[(int)player_state].done;
        }

        //controller action stuff

        private void UpdateInput()
        {
            // Reads the gamepad for player_num into controller_state. The sticks and d-pad give
            // directions and diagonals, the face buttons give attacks, the shoulders give block
            // and power, and trigger edges switch motion-input mode and drop. When the pad is
            // disconnected in play, outside practice, options, single and team versus, start is
            // pressed on its behalf.
            try
            {
                currentState = GamePad.GetState(player_num);

                if (currentState.IsConnected)
                {
                    // Controls are cleared before each read, so a control is on only while it is
                    // held.
                    for (int x = 0; x < controller_state.Length; x++)
                        controller_state[x] = false;

                    //x_left,x_right,y_left,y_right respectively

                    x_left = (currentState.ThumbSticks.Left.X);
                    y_left = (currentState.ThumbSticks.Left.Y);

                    x_right = (currentState.ThumbSticks.Right.X);
                    y_right = (currentState.ThumbSticks.Right.Y);

                    if (currentState.DPad.Up == ButtonState.Pressed) controller_state[(int)control.dup] = true;
                    if (currentState.DPad.Down == ButtonState.Pressed) controller_state[(int)control.ddown] = true;

                    // The d-pad overrides the stick's horizontal value with −1 or 1; when both
                    // sides are pressed, right is applied last and wins.
                    if (currentState.DPad.Left == ButtonState.Pressed)
                    {
                        controller_state[(int)control.dleft] = true; x_left = -1;
                    }
                    if (currentState.DPad.Right == ButtonState.Pressed)
                    {
                        controller_state[(int)control.dright] = true; x_left = 1;
                    }

                    // Any non-zero tilt counts as a direction. Right is checked before left, and
                    // up before down.
                    if (x_left > 0 || controller_state[(int)control.dright])
                        controller_state[(int)control.right] = true;
                    else if (x_left < 0 || controller_state[(int)control.dleft])
                        controller_state[(int)control.left] = true;

                    if (y_left > 0 || controller_state[(int)control.dup])
                        controller_state[(int)control.up] = true;
                    else if (y_left < 0 || controller_state[(int)control.ddown])
                        controller_state[(int)control.down] = true;

                    // A diagonal is on when both of its directions are on, so pressing down-right
                    // sets down, right and downright together, which lets a motion table match a
                    // diagonal step while a cardinal is also held.
                    controller_state[(int)control.upright] = (controller_state[(int)control.up] && controller_state[(int)control.right]) ||
                                         ((controller_state[(int)control.dup] && controller_state[(int)control.dright]));

                    controller_state[(int)control.downright] = (controller_state[(int)control.down] && controller_state[(int)control.right]) ||
                                         ((controller_state[(int)control.ddown] && controller_state[(int)control.dright]));

                    controller_state[(int)control.upleft] = (controller_state[(int)control.up] && controller_state[(int)control.left]) ||
                                         ((controller_state[(int)control.dup] && controller_state[(int)control.dleft]));

                    controller_state[(int)control.downleft] = (controller_state[(int)control.down] && controller_state[(int)control.left]) ||
                                         ((controller_state[(int)control.ddown] && controller_state[(int)control.dleft]));



                    if (currentState.Buttons.BigButton == ButtonState.Pressed) controller_state[(int)control.guide] = true;

                    // Holding start keeps the control on; StartReleased is set once start is up.
                    if (currentState.Buttons.Start == ButtonState.Pressed) controller_state[(int)control.start] = true;
                    else if (currentState.Buttons.Start == ButtonState.Released) StartReleased = true;
                    // Back is reported only on the read where it goes from up to down.
                    if (currentState.Buttons.Back == ButtonState.Pressed &&
                       m_PreviousGamePadState.Buttons.Back == ButtonState.Released) controller_state[(int)control.back] = true;

                    // A's flag comes back only when A was already up on the previous read, one
                    // read later than X, Y and B, which come back as soon as they are seen up.
                    if (currentState.Buttons.A == ButtonState.Pressed)
                    {
                        controller_state[(int)control.k] = true;
                    }
                    else if (m_PreviousGamePadState.Buttons.A == ButtonState.Released)
                        Areleased = true;

                    if (currentState.Buttons.X == ButtonState.Pressed)
                        controller_state[(int)control.p] = true;
                    else if (currentState.Buttons.X == ButtonState.Released)
                        Xreleased = true;
                        

                    if (currentState.Buttons.Y == ButtonState.Pressed)
                    {
                        controller_state[(int)control.sp] = true;
                    }
                    else if (currentState.Buttons.Y == ButtonState.Released) Yreleased = true;

                    if (currentState.Buttons.B == ButtonState.Pressed)
                    {
                        controller_state[(int)control.sk] = true;
                    }
                    else if (currentState.Buttons.B == ButtonState.Released) Breleased = true;


                    // Releasing the right shoulder ends the guard by setting hold_done true.
                    if (currentState.Buttons.RightShoulder == ButtonState.Pressed)
                    {
                        controller_state[(int)control.blk] = true;
                    }
                    else if (currentState.Buttons.RightShoulder == ButtonState.Released)
                        hold_done = true;

                    if (currentState.Buttons.LeftShoulder == ButtonState.Pressed)
                    {
                        controller_state[(int)control.pwrup] = true;
                    }

                    if (Game1.Gstate == GameState.PlayGame)
                    {
                        // During play, the right trigger's press edge enters motion-input mode if
                        // the current animation is done. Its release edge leaves the mode, returns
                        // every move to position 0 and stops input_timer.
                        if (currentState.Triggers.Right > 0 &&
                            m_PreviousGamePadState.Triggers.Right == 0 && animations[(int)player_state].done)
                        {
                            input_mode = true;
                        }
                        else if (currentState.Triggers.Right == 0 && m_PreviousGamePadState.Triggers.Right != 0)
                        {
                            input_mode = false;
                            move_pos = 0;

                            for (int i = 0; i < move_list.Count; i++)
                                move_list[i].move_pos = 0;

                            input_timer.StopTimer();
                        }
                    }


                    // The left trigger's press edge sets drop, when not hurt and idle, and its
                    // release edge clears it.
                    if (currentState.Triggers.Left > 0f &&
                           m_PreviousGamePadState.Triggers.Left == 0)
                    {
                        if (player_state != action.hurt && action_done)
                            drop = true;
                    }
                    else if (currentState.Triggers.Left == 0 && m_PreviousGamePadState.Triggers.Left != 0)
                    {
                        drop = false;
                    }


                    // The previous state and the control copy are saved only while the pad is
                    // connected.
                    m_PreviousGamePadState = currentState;
                    controller_state.CopyTo(prev_controller_state, 0);//copy current to prev;
                }
                else
                {
                    //hack code to prevent double call back/multiple call back events from start key
                    if (Game1.Gstate == GameState.PlayGame && active && !Game1.paused &&
                        Game1.Gtype != GameType.Practice && Game1.Gtype != GameType.Options &&
                        Game1.Gtype != GameType.Single && Game1.Gtype != GameType.TeamVS)
                    {
                        // With the pad disconnected in these game types, start is pressed every
                        // read while in play and unpaused.
                        controller_state[(int)control.start] = true;
                        StartReleased = true;
                        m_PreviousGamePadState = currentState;
                        controller_state.CopyTo(prev_controller_state, 0);//copy current to prev;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }


        }//controller action stuff

        public void CheckSpecial99()
        {
            
        }

        /// <summary>
        /// Easy motion check, run on each grounded step in input mode: for each move, only the last
        /// two entries of the row for the current facing need to be held together. For a 2×4 table,
        /// Length is 8, so Length / 2 − 2 = 2 and Length / 2 − 1 = 3, the last direction and the
        /// button.
        /// </summary>
        public void CheckSpecialEasy() 
        {

            for (int x = 0; x < move_list.Count; x++)
            {
                //right
                int direction;
                if (facing_right)
                    direction = 0;
                else
                    direction = 1;

                switch (move_list[x].name)
                {
                    case "super":

                        // The super needs the row's last direction and the control one above row
                        // 0's final entry, plus 250 power. The released flags are cleared so that
                        // no button attack starts on the same press.
                        if (controller_state[(int)super[direction, (super.Length / 2) - 2]] && //block
                            controller_state[(int)super[0, ((super.Length / 2) - 1)] + 1])//special
                        {
                            if (power >= 250)
                            {
                                supered = true;
                                Yreleased = Xreleased = Breleased = Areleased = false;
                            }
                        }

                        break;

                    case "fireball":

                        // The fireball only raises FIRE_PROJ; UpdateSprite starts the animation
                        // and releases the shot later.
                        if (controller_state[(int)sp1_seq[direction, (sp1_seq.Length / 2) - 2]] &&
                            controller_state[(int)sp1_seq[direction, (sp1_seq.Length / 2) - 1]])
                            FIRE_PROJ = true;

                        break;

                    case "flower":

                        // flower subtracts 15 from vertical speed on every step both entries are
                        // held, so holding them keeps lifting the fighter.
                        if (controller_state[(int)sp2_seq[direction, (sp2_seq.Length / 2) - 2]] &&
                            controller_state[(int)sp2_seq[direction, (sp2_seq.Length / 2) - 1]])
                            m_dSpriteVertSpeed -= 15;
                        break;

                    case "dragon":

                        if (controller_state[(int)sp2_seq[direction, (sp2_seq.Length / 2) - 2]] &&
                            controller_state[(int)sp2_seq[direction, (sp2_seq.Length / 2) - 1]])
                            SPECIAL2ON = true;
                        break;

                    case "slide":

                        if (controller_state[(int)sp3_seq[direction, (sp3_seq.Length / 2) - 2]] &&
                            controller_state[(int)sp3_seq[direction, (sp3_seq.Length / 2) - 1]])
                            SLIDEON = true;

                        break;
                    case "scombo":
                        

                        // The super combo needs three controls (the row's last direction, row 0's
                        // button, and the control one above it) plus 300 power.
                        if (controller_state[(int)scombo[direction, (scombo.Length / 2) - 2]] &&
                            controller_state[(int)scombo[0, (scombo.Length / 2) - 1]] &&
                            controller_state[(int)scombo[0, (scombo.Length / 2) - 1]+1])
                        {

                            if (power >= 300)
                            {
                                superedC = true;
                                Yreleased = Xreleased = Breleased = Areleased = false;
                            }
                        }
                        
                        break;

                    default:

                        break;

                }
            }
        }

        /// <summary>
        /// Strict motion check. For every move in move_list it tracks how much of the sequence for
        /// the current facing has been entered (move_pos), with input_timer as the time allowed.
        /// When a move's final entry is held at its last position with the timer still running,
        /// that move's effect flag is set and all moves reset. With sp1 facing right and a max of
        /// 4: down sets move_pos 1 and starts the timer, downright and right take it to 3, and p
        /// sets FIRE_PROJ.
        /// </summary>
        public void CheckSpecial()
        {
            int direction;
            if (facing_right)
                direction = 0;
            else
                direction = 1;

            // When the allowed time runs out, all moves return to the start and no move is active.
            if (input_timer.TimerDone())
            {
                activeMove = -1;
                for (int x = 0; x < move_list.Count; x++)
                    move_list[x].move_pos = 0;
            }

            // With no move active, every move whose first entry is held advances to position 1.
            // activeMove keeps the last matching index, and the timer starts.
            if (activeMove < 0)
            {
                for (int x = 0; x < move_list.Count; x++)
                {
                    if (controller_state[(int)move_list[x].sequence[direction, 0]])
                    {
                        activeMove = x;
                        move_list[x].move_pos++;
                        input_timer.StartTimer();
                    }
                }
            }
            else
            {
                // A move whose expected entry is not held drops back to 0, and at 0 a held first
                // entry moves it back to 1, so holding an entry keeps the move near the start
                // until the next entry arrives.
                for (int x = 0; x < move_list.Count; x++)
                {
                    if (input_timer.TimerDone() && move_list[x].move_pos != 0)
                    {
                        move_list[x].move_pos = 0;
                    }
                    else
                        if (controller_state[(int)move_list[x].sequence[direction, move_list[x].move_pos]])
                        {
                            // A move that is under way when the timer runs out returns to the
                            // start.
                            if (input_timer.TimerDone() && move_list[x].move_pos != 0)
                            {
                                move_list[x].move_pos = 0;
                            }
                            else if (move_list[x].move_pos < move_list[x].max - 1)
                            {
                                // A move at position 0 is set to 1, which starts the timer below;
                                // a move already under way moves on while the timer runs.
                                if (move_list[x].move_pos == 0)
                                    move_list[x].move_pos = 1;

                                else if (!input_timer.TimerDone())
                                {
                                    // A move under way advances one position per step on which its
                                    // expected entry is held.
                                    move_list[x].move_pos++;
                                }

                                if (move_list[x].move_pos == 1)
                                    input_timer.StartTimer();

                            }
                            else if (move_list[x].move_pos == move_list[x].max - 1 && !input_timer.TimerDone())
                            {
                                // The final entry only counts while the timer runs; otherwise the
                                // move returns to 0.
                                if (!input_timer.TimerDone())
                                {
                                    bool attack_fail;
                                    switch (move_list[x].name)
                                    {
                                        case "super":

                                            // Besides the motion, the super needs the control one
                                            // above row 0's final entry on the same step and 250
                                            // power; without them the motion ends with no effect.
                                            if (controller_state[(int)super[0, (super.Length / 2) - 1]+1])//special
                                            {
                                                attack_fail = !(power >= 250);
                                            } else   
                                            attack_fail = true;
                                            
                                            if (!attack_fail)
                                            {
                                                supered = true;
                                                Yreleased = Xreleased = Breleased = Areleased = false; 
                                            }
                                            break;

                                        case "fireball":
                                            
                                            // The finisher only raises flags; UpdateSprite acts on
                                            // them on a later step.
                                            FIRE_PROJ = true;
                                            break;

                                        case "flower":
                                            
                                            // flower here lifts by 15 at the moment it completes.
                                            m_dSpriteVertSpeed -= 15;
                                            break;

                                        case "dragon":
                                            
                                             SPECIAL2ON = true;
                                             break;

                                        case "slide":
                                            
                                            SLIDEON = true;
                                            break;

                                        case "scombo":
                                            bool scombo_fail;
                                            // The super combo's finisher needs row 0's last entry
                                            // and the control one above it together, and a full
                                            // bar.
                                            if (controller_state[(int)scombo[0, (scombo.Length / 2)-1]]&&
                                                controller_state[(int)scombo[0, (scombo.Length / 2)-1]+1])
                                            {
                                            
                                                scombo_fail = !(power >= MAX_POWER);
                                            } else
                                            scombo_fail = true;

                                            if (!scombo_fail)
                                            {
                                                superedC = true;
                                                Yreleased = Xreleased = Breleased = Areleased = false; 
                                            }

                                            break;

                                        default:
                                            break;

                                    }

                                    // Any completed motion resets every move and ends tracking, so
                                    // only one move can fire per completed sequence.
                                    foreach (Special s in move_list)
                                        s.move_pos = 0;
                                    activeMove = -1;
                                    input_timer.StopTimer();
                                }
                                else
                                    move_list[x].move_pos = 0;


                            }
                        }
                        else
                            move_list[x].move_pos = 0;
                }
                
            }
        }//check special

        /// <summary>
        /// Advances a single move i against row left_or_right. A matching entry moves it on and
        /// restarts input_timer; a matching last entry before the timer reports done sets the
        /// move's flag, where flower lifts by 30 instead of 15. A miss resets that move and clears
        /// activeMove. super and scombo have no case here.
        /// </summary>
        public void ParseSpecial(int left_or_right,int i)
        {

              if (move_list[i].move_pos < move_list[i].max)
                    if (controller_state[(int)move_list[i].sequence[left_or_right, move_list[i].move_pos]])
                    {
                        if (move_list[i].move_pos < move_list[i].max-1)
                        {
                            move_list[i].move_pos++; input_timer.StartTimer();
                        }
                        else
                            if (move_list[i].move_pos == move_list[i].max - 1
                            && !input_timer.TimerDone())
                            {
                                switch (move_list[i].name)
                                {
                                    case "fireball":
                                        FIRE_PROJ = true;
                                        break;

                                    case "flower":
                                        //flower setup
                                        m_dSpriteVertSpeed -= 30;
                                        break;

                                    case "dragon":
                                        SPECIAL2ON = true;
                                        break;

                                    case "slide":
                                        SLIDEON = true;

                                        break;

                                }
                                move_list[i].move_pos = 0; activeMove = -1; input_timer.StopTimer();
                            }
                    }
                    else
                    {
                        move_list[i].move_pos = 0;
                        activeMove = -1;
                    }
                    

        }//parse special move segment

        /// <summary>
        /// Runs once per Draw and applies the active super for the current character: growth for
        /// bigguy, near transparency for ant, a large shot for lily and stickman, bullets2 launches
        /// for yaatom, stickgirl, guard, queeve and j-maik-bot, a rain of fire for fosforo, and
        /// slowed time for bilto. Most branches clear SUPERMODE right after launching; bigguy,
        /// fosforo, bilto and j-maik-bot keep it until superTimer reports done.
        /// </summary>
        public void ProcessSuper()
        {
            try
            {
                float count;
                Color newcolor;
                float fx;
                player o;
                player[] all_players;
                int p_idx;

                switch (character)
                {

                    case "bigguy":
                        if (SUPERMODE)
                        {
                            superedC = false;
                            // bigguy grows 1% per call up to MAX_CHAR_SIZE, with spriteX moved
                            // left by half the growth so the centre stays put: 466.67 becomes
                            // 471.33 and spriteX moves by about 2.33. Attack rises to 0.9 and the
                            // pitch drops to −0.3.
                            if (Math.Abs(scaleX) < MAX_CHAR_SIZE)
                            {
                                m_dSpriteHorizSpeed = 0;

                                myPitch = -0.3f;
                                player_stats[(int)attributes.attack] = 0.9f;
                                count = scaleX;
                                scaleX *= 1.01f;
                                scaleY *= 1.01f;
                                spriteX -= (Math.Abs(scaleX) - Math.Abs(count)) / 2f;

                                scalingXfactor = (int)(Math.Abs(scaleX) * 0.32);
                                scalingYfactor = (int)(Math.Abs(scaleX) * 0.48);
                                scalingYfactor2 = scalingXfactor2 = (int)Math.Abs(scalingXfactor*0.4);

                                touching_ground = false;
                            }
                            // When the super time ends, the run animation's timer is reset and the
                            // pitch restored, and shrinking begins on the next call.
                            if (superTimer.TimerDone())
                            {
                                SUPERMODE = false;
                                Game1.shrinkSFX.Play(Game1.soundFXVolume,myPitch,Game1.soundFXPan);
                                animations[(int)action.run].Reset_Timer();
                                myPitch = 0f;
                            }
                        }
                        else
                            if (Math.Abs(scaleX) > originalScaleX)
                            {
                                // After the super, bigguy shrinks 10% per call toward
                                // originalScaleX, moving right by half the loss. Once below the
                                // original size, it snaps back to it with attack 0.5.
                                count = scaleX;

                                scaleX *= .9f;
                                scaleY = Math.Abs(scaleX);

                                scalingXfactor = (int)(Math.Abs(scaleX) * 0.32);
                                scalingYfactor = (int)(Math.Abs(scaleX) * 0.38);

                                spriteX += (Math.Abs(count) - Math.Abs(scaleX)) / 2;

                                if (Math.Abs(scaleX) < originalScaleX)
                                {
                                    // |scaleX| / scaleX is ±1, so the restored size keeps the
                                    // current facing: facing left gives −originalScaleX.
                                    scaleX = originalScaleX * (Math.Abs(scaleX) / scaleX);
                                    scaleY = originalScaleY;

                                    scalingXfactor = (int)(Math.Abs(scaleX) * 0.32);
                                    scalingYfactor = (int)(Math.Abs(scaleX) * 0.38);

                                    spriteX += (Math.Abs(count) - Math.Abs(scaleX)) / 2;

                                    player_stats[(int)attributes.attack] = 0.5f;
                                    scalingYfactor2 = scalingXfactor2 = (int)Math.Abs(scalingXfactor*0.7);

                                    touching_ground = false;
                                }

                            }

                        break;
                    case "ant":
                        if (SUPERMODE)
                        {
                            // The ant turns almost see-through (alpha 0.08) for one call, and
                            // SUPERMODE is cleared at once. The old tint comes back once
                            // superTimer reports done.
                            newcolor = new Color(tint.R, tint.G, tint.B, 0.08f);
                            oldTint = tint;
                            tint = newcolor;
                            SUPERMODE = false;
                        }
                        else
                            if (superTimer.TimerDone())
                            {
                                tint = oldTint;
                            }
                        break;
                    case "lily":
                        if (SUPERMODE)
                        {
                            // The super shot reuses special1 with a rectangle four times the
                            // sprite's size, and only when that projectile is not already live, so
                            // a live shot delays the super.
                            if (special1.projectile_state != projectile.paction.live)
                            {
                                superedC = false;
                                player_state = action.sp1;
                                animations[(int)player_state].Start_Animation();
                                special1.Fire(new Rectangle((int)spriteX, (int)spriteY,
                                                    (int)scaleX * 4, (int)scaleY * 4),
                                                    special1.GetMaxSpeed(),
                                                    facing_right, false, supered);
                                SUPERMODE = false;
                            }
                               

                        }
                        break;

                    case "yaatom":
                        if (SUPERMODE)
                        {
                            // yaatom's super launches the beam from bullets2[0] once it is not
                            // live.
                            if (bullets2[0].projectile_state != projectile.paction.live)
                            {
                                superedC = false;
                                SUPERMODE = false;
                                bullets2[0].Fire(new Rectangle((int)spriteX, (int)spriteY,
                                                (int)scaleX, (int)scaleY),
                                                bullets2[0].GetMaxSpeed(),
                                                facing_right, false, supered);
                            }
                              
                        }
                        break;

                    case "fosforo":
                        if (SUPERMODE)
                        {
                            // Every dead fire slot relaunches while the super lasts, so the rain
                            // keeps refilling until superTimer reports done. Slot i starts at x =
                            // (biggestWidth / Count) × i, which for width 1280 and ten slots gives
                            // 0, 128, …, 1152. Its speed comes from a Random seeded with i + 1, so
                            // each slot gets the same speed on every launch.
                            for (int i = 0; i < bullets2.Count; i++)
                            {
                                if (bullets2[i].projectile_state != projectile.paction.live)
                                {
                                    Random rnum = new Random(i + 1);

                                    fx = (Game1.biggestWidth / bullets2.Count) * i;
                                    bullets2[i].Fire(new Rectangle((int)fx, (int)spriteY,
                                                     (int)scaleX * 4, (int)scaleY * 4),
                                                     rnum.Next(10, 20),
                                                     facing_right, false, false);
                                }
                            }

                            if (superTimer.TimerDone())
                                SUPERMODE = false;
                        }

                        break;
                    case "stickman":
                        if (SUPERMODE)
                        {
                            if (special1.projectile_state != projectile.paction.live)
                            {
                                superedC = false;
                                player_state = action.sp1;
                                animations[(int)player_state].Start_Animation();
                                special1.Fire(new Rectangle((int)spriteX, (int)spriteY,
                                                    (int)scaleX * 4, (int)scaleY * 4),
                                                    special1.GetMaxSpeed(),
                                                    facing_right, false, supered);
                                SUPERMODE = false;
                            }
                        }
                        break;
                    case "stickgirl":
                        if (SUPERMODE)
                        {
                            if (bullets2[0].projectile_state != projectile.paction.live)
                            {
                                superedC = false;
                                SUPERMODE = false;
                                bullets2[0].Fire(new Rectangle((int)spriteX, (int)spriteY,
                                                (int)scaleX*4, (int)scaleY*4),
                                                bullets2[0].GetMaxSpeed(),
                                                facing_right, false, supered);
                            }
                        }
                        else
                        {
                            // After the super, a still-live stickball is exploded once superTimer
                            // reports done.
                            if (superTimer.TimerDone() && 
                                bullets2[0].projectile_state == projectile.paction.live)
                                bullets2[0].ExplodeProjectile();
                        }

                        

                        break;
                    case "guard":
                        if (SUPERMODE)
                        {
                            superedC = false;
                            // guard's planetf is launched from (−1000, −1500), far off the play
                            // area, with the super flag forced on.
                            if(bullets2[0].projectile_state!= projectile.paction.live)
                            bullets2[0].Fire(new Rectangle(-1000,-1500,
                                                 (int)scaleX, (int)scaleY),
                                                 bullets2[0].GetMaxSpeed(),
                                                 facing_right, false, true);
                            SUPERMODE = false;
                        }

                        break;

                    case "queeve":
                        if (SUPERMODE)
                        {
                            superedC = false;
                            if (bullets2[0].projectile_state != projectile.paction.live)
                                bullets2[0].Fire(new Rectangle((int)spriteX, (int)spriteY,
                                                 (int)scaleX * 4, (int)scaleY * 4),
                                                 bullets2[0].GetMaxSpeed(),
                                                 facing_right, false, supered);

                            // queeve launches both the ball and the cone, each only if not already
                            // live, then stops superTimer.
                            if (bullets2[1].projectile_state != projectile.paction.live)
                                bullets2[1].Fire(new Rectangle((int)spriteX, (int)spriteY,
                                                 (int)scaleX * 4, (int)scaleY * 4),
                                                 bullets2[1].GetMaxSpeed(),
                                                 facing_right, false, supered);

                            superTimer.StopTimer();
                            SUPERMODE = false;
                        }
                        break;
                    case "bilto":

                        if (SUPERMODE)
                        {
                            // While bilto's super lasts, the global sprite-step threshold becomes
                            // 25 (with the old value saved in temp_Object_speed) and STARSON is
                            // set, and every other fighter has its guard dropped and its pitch set
                            // to −1. When superTimer reports done, the threshold returns to
                            // original_Object_speed and their pitch to 0.
                            Game1.temp_Object_speed = Game1.current_Object_speed;
                            Game1.current_Object_speed = 25;
                            Game1.STARSON = true;

                            player_Speed_Counter = 10;

                            all_players = Game1.gamers;
                            p_idx = 0;
                            while (p_idx < all_players.Length)
                            {
                                o = all_players[p_idx];
                                if (player_num != o.player_num)
                                {
                                    o.hold_done = true;
                                    o.myPitch = -1f;
                                }
                                p_idx++;
                            }
                            if (superTimer.TimerDone())
                            {
                                SUPERMODE = false;
                                player_Speed_Counter = 0;
                                Game1.current_Object_speed = Game1.original_Object_speed;
                                all_players = Game1.gamers;
                                p_idx = 0;
                                while (p_idx < all_players.Length)
                                {
                                    o = all_players[p_idx];
                                    if (player_num != o.player_num) o.myPitch = 0f;
                                    p_idx++;
                                }
                                Game1.STARSON = false;
                            }
                        }

                        break;

                    case "j-maik-bot":
                        if (SUPERMODE)
                        {
                            // The forcefield launches with its own speed. DestroyProjectile
                            // removes it when the timer ends.
                            if (bullets2[0].projectile_state != projectile.paction.live)
                                bullets2[0].Fire(new Rectangle((int)spriteX, (int)spriteY,
                                                 (int)scaleX * 4, (int)scaleY * 4),
                                                 bullets2[0].GetMaxSpeed(),
                                                 facing_right, false, supered);

                            // j-maik-bot keeps SUPERMODE, and with it its immunity to damage,
                            // until superTimer reports done.
                            if (superTimer.TimerDone())
                            {
                                bullets2[0].DestroyProjectile();
                                SUPERMODE = false;
                            }
                        }
                        break;

                    default:
                        break;
                }
            }catch(Exception dafuq)
            {
                throw dafuq;
            }
 

        }//SUPERMODE

        /// <summary>
        /// Draws the current animation at playerinfo, then an overlay: a hit flash while hurt (with
        /// a full-screen combo quad that grows 5% and fades by 0.01 per draw during a super combo),
        /// or a yellowish burst in the sblock state, after which the state drops back to stand. It
        /// then advances ProcessSuper, adds bubbles on water while moving, and draws the combo
        /// text. Because of these side effects, it has to be called once per frame.
        /// </summary>
        public void Draw(SpriteBatch drawBatch)
        {
            try
            {
                lock (animations[(int)player_state])
                    animations[(int)player_state].DrawFrame(drawBatch, playerinfo, facing, tint, shadowOn);

                if (player_state == action.hurt)
                {
                    Rectangle source = new Rectangle(0, 0, (int)Game1.hitTSize, (int)Game1.hitTSize);
                    SpriteEffects sf = SpriteEffects.None;

                    Color c = new Color(1f, 1f, 1f);

                    if (Game1.SuperComboON)
                    {
                        Game1.hitTSize *= 1.05f;
                        Game1.hitAlpha -= 0.01f;
                        Rectangle comboSource = new Rectangle(Game1.graphics.GraphicsDevice.Viewport.X,
                                                       Game1.graphics.GraphicsDevice.Viewport.Y,
                                                       Game1.graphics.GraphicsDevice.Viewport.Width * 2,
                                                       Game1.graphics.GraphicsDevice.Viewport.Height * 2);
                        DrawQuad(ref Game1.comboSFX, ref playerinfo, ref comboSource, ref sf, Game1.hitAlpha, 0f);
                    }
                    DrawQuad(ref Game1.hitFXTexture, ref playerinfo, ref source, ref sf, Game1.hitAlpha, Game1.gt.TotalRealTime.Milliseconds, ref c);
                }
                else if (player_state == action.sblock)
                {
                    Rectangle source = new Rectangle(0, 0, (int)(Game1.hitTSize * 2), (int)(Game1.hitTSize * 2));
                    SpriteEffects sf = SpriteEffects.None;

                    Color c = new Color(1, 1f, 0.42f);
                    DrawQuad(ref Game1.hitFXTexture, ref playerinfo, ref source, ref sf, Game1.hitAlpha, 0f, ref c);

                    // Drawing the burst ends the sblock state, so it shows for a single drawn
                    // frame.
                    player_state = action.stand;
                }

                // Super effects advance here, so their pace follows the draw rate.
                ProcessSuper();

                if (((bg)Game1.current_bg).ToString().Equals("water") && moving)
                {
                    Rectangle source = new Rectangle(0, 0, S_BLOCK_BREAKD, S_BLOCK_BREAKD);
                    SpriteEffects sf = SpriteEffects.None;
                    DrawQuad(ref Game1.bubblesFXTexture, ref playerinfo, ref source, ref sf, 1f, Game1.gt.TotalRealTime.Milliseconds);
                }
                DrawComboString(ref drawBatch);
            }catch(Exception dafuq)
            {
                throw dafuq;
            }


        }

        /// <summary>
        /// Draws every projectile in both pools, skipping bullets2 when it is null.
        /// </summary>
        public void DrawProjectiles(SpriteBatch drawBatch)
        {
            foreach (projectile p in bullets)
            {
                p.Draw(drawBatch);
            }

            if (bullets2 != null)
                foreach (projectile p in bullets2)
                {
                    p.Draw(drawBatch);
                }
        }

        /// <summary>
        /// Shows "N-hit COMBO!" while a chain runs, shrinking the text toward combo_string_sizeMAX.
        /// The anchor is the sprite's right edge minus the width of "Combo XX" divided by 1.25, at
        /// half height, and y is negated before projection in the same way as the quads.
        /// </summary>
        private void DrawComboString(ref SpriteBatch batch)
        {
            if (comboOn && combo_counter > 0)
            {
                if(combo_string_size>combo_string_sizeMAX)
                    combo_string_size -= 0.1f;

                Vector3 pos = Game1.mainViewport.Project(
                    new Vector3(spriteX + Math.Abs(scaleX) - Game1.gamefont.MeasureString("Combo XX").X/1.25f,
                    -spriteY + scaleY / 2, 0),
                    Game1.projectionMatrix, Game1.viewMatrix, Matrix.Identity);

                batch.DrawString(Game1.gamefont, combo_counter.ToString() + "-hit COMBO!",
                    new Vector2(pos.X,pos.Y), Color.White, 0, new Vector2(0, 0), combo_string_size, SpriteEffects.None, 0.5f);
             
            }
        }

        /// <summary>
        /// Draws one textured quad through the shared Game1.sFX effect. The quad is sized to the
        /// source rectangle, rotated about z, and placed at the horizontal centre of screenpos with
        /// y negated: a rectangle at x 100, y 250 with width 400 moves to (300, −250). Alpha is set
        /// back to 1 afterwards because sFX is shared.
        /// </summary>
        public void DrawQuad(ref Texture2D myTex, ref Rectangle screenpos,ref Rectangle source,ref SpriteEffects face,float alpha, float rotation)
        {
            try
            {
                Game1.quad.SetSize(source.Width, source.Height, face);

                Game1.sFX.Texture = myTex;

                Game1.sFX.World = Matrix.CreateRotationZ(rotation) * Matrix.CreateTranslation(
                            screenpos.X + Math.Abs(screenpos.Width / 2), -screenpos.Y, 0);

                Game1.sFX.View = Game1.viewMatrix;

                Game1.sFX.Alpha = alpha;

                Game1.sFX.Begin(); //necessary!

                foreach (EffectPass pass in Game1.sFX.CurrentTechnique.Passes)
                {
                    pass.Begin();

                    Game1.graphics.GraphicsDevice.DrawUserIndexedPrimitives
                        <VertexPositionNormalTexture>
                        (PrimitiveType.TriangleStrip, Game1.quad.Vertices, 0, 4, Game1.quad.Indexes, 0, 2);

                    pass.End();
                }
                Game1.sFX.End();

                Game1.sFX.Alpha = 1f;
            }
            catch (Exception dafuq)
            {
                throw dafuq;
            }
        }
        
        /// <summary>
        /// Same as the other DrawQuad, but tints the quad with quadColor.
        /// </summary>
        private void DrawQuad(ref Texture2D myTex, ref Rectangle screenpos,ref Rectangle source,ref SpriteEffects face,float alpha,
                              float rotation, ref Color quadColor)
        {
            try
            {
                Game1.quad.SetSize(source.Width, source.Height, face);

                Game1.sFX.Texture = myTex;

                Game1.sFX.World = Matrix.CreateRotationZ(rotation) * Matrix.CreateTranslation(
                            screenpos.X + Math.Abs(screenpos.Width / 2), -screenpos.Y, 0);

                Game1.sFX.View = Game1.viewMatrix;

                Game1.sFX.Alpha = alpha;
                // DiffuseColor is reset after drawing, so the tint does not carry on to later
                // draws of the shared effect.
                Game1.sFX.DiffuseColor = quadColor.ToVector3();

                Game1.sFX.Begin(); //necessary!

                foreach (EffectPass pass in Game1.sFX.CurrentTechnique.Passes)
                {
                    pass.Begin();

                    Game1.graphics.GraphicsDevice.DrawUserIndexedPrimitives
                        <VertexPositionNormalTexture>
                        (PrimitiveType.TriangleStrip, Game1.quad.Vertices, 0, 4, Game1.quad.Indexes, 0, 2);

                    pass.End();
                }
                Game1.sFX.End();

                Game1.sFX.Alpha = 1f;
                Game1.sFX.DiffuseColor = Vector3.One;
            }
            catch (Exception dafuq)
            {
                throw dafuq;
            }
        }

        /// <summary>
        /// Tests the two given boxes for intersection.
        /// </summary>
        private bool Collision(ref BoundingBox bb, ref BoundingBox bb2)
        {
            return bb2.Intersects(bb);
        }

        public int MaxV(ref int a, ref int b)
        {
            if (a > b)
                return a;
            else
                return b;
        }

        public void SetTint(Color newcolor)
        {
            tint = newcolor;
        }

        private void UpdateDamage(action doing)
        {
        }

        public void DoDamage()
        { }

        /// <summary>
        /// Pushes the fighter by rebound and, unless it is in the block state, switches to hurt and
        /// removes a fixed amount by attack: punch 5, kick 10, super punch 15, super kick 20, super
        /// 30. A fighter in the block state loses nothing but is still pushed.
        /// </summary>
        public void TakeDamage(action attack, int rebound)
        {
            if (!KO)
            {
                spriteX += rebound;

                if (player_state != action.block)
                {
                    player_state = action.hurt;
                    animations[(int)player_state].Start_Animation();

                    switch (attack)
                    {
                        case action.punch: health -= 5;
                            break;
                        case action.kick: health -= 10;
                            break;
                        case action.spunch: health -= 15;
                            break;
                        case action.skick: health -= 20;
                            break;
                        case action.super: health -= 30;
                            break;
                    }
                }

                CheckHealth();
            }
            
        }

        //TakeDamage2 GIST:
        //The player shoves back the player being hit based on ...
        //special movements will have an effect on special variables
        //such as stamina/mana/effect on opposite players get fatigued etc.
        public void TakeDamage2(action attack, bool face_right,float atk,float pctg,ref int score,
            bool NOTcombo)
        {
            // Applies a melee hit from an attacker facing face_right. An unguarded hit plays
            // sounds, becomes either a power block (pwrup and block held, 100 power) or hurt,
            // removes health scaled by atk, adds to the attacker's score through score, gives this
            // fighter power from its attack stat, and sets the hurt duration from pctg. A guarded
            // hit only plays the block sound, throttled by CanPlayBlockFX.
            score = score;
            if (!KO)
            {
                int force = 1;
                float vib = 0.5f;

                // While its super is on, j-maik-bot takes no damage and only plays shrinkSFX.
                if (character.Replace("-","").Equals("jmaikbot") && SUPERMODE)
                {
                    Game1.shrinkSFX.Play(Game1.soundFXVolume,myPitch,Game1.soundFXPan);
                }
                else
                {
                    // Example: an attacker facing right hits a defender guarding while facing
                    // left. facing_right (false) differs from face_right (true), so the guard
                    // holds; a defender guarding while facing right is hit from behind.
                    if (player_state != action.block && player_state != action.airb ||
                        (facing_right == face_right && (player_state == action.block || player_state == action.airb)))
                    {
                        if (!superComboOn)
                            Game1.hitCharSFX.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                        hurtCue.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                        // force is +1 for an attacker facing right and −1 for one facing left, so
                        // knockback goes away from the attacker.
                        if (!face_right) force *= -1;

                        if (controller_state[(int)control.pwrup] && controller_state[(int)control.blk] && power >= 100)
                        {
                            player_state = action.sblock;
                            SBLOCKON = true;
                            power -= 100;
                            score_now += 1000;

                            // A power block launches the defender 20 up and 20 opposite the sign
                            // of its scaleX.
                            m_dSpriteHorizSpeed = -20f * (scaleX / Math.Abs(scaleX));
                            m_dSpriteVertSpeed = -20f;
                        }
                        else
                        {
                            //NECESSARY!!!!!
                            player_state = action.hurt;
                            // Being hit always ends a guard, so the defender has to press block
                            // again.
                            hold_done = true;
                        }
                        
                        animations[(int)player_state].Start_Animation();
                        animations[(int)player_state].done = false;

                        float timer = 0;
                        switch (attack)
                        {
                            case action.punch:
                                // With stickman's attack of 0.3, a punch removes (int)(7 × 0.3) =
                                // 2 health, and the hurt time starts at 200 × pctg.
                                health -= (int)(7f * atk);
                                timer = 200 * pctg;

                                score = score + 100;
                                // The defender gains power from its own attack stat, 0.3 × 15 =
                                // 4.5 for stickman, so taking hits builds the meter.
                                power +=(player_stats[(int)attributes.attack] * 15);

                                break;
                            case action.kick:
                                health -= (int)(9f * atk);
                                timer = 300 * pctg;
                                score = score + 150;
                                power += (player_stats[(int)attributes.attack] * 15);

                                break;
                            case action.spunch:
                                health -= (int)(13f * atk);
                                // Super punch and super kick knockback applies only outside a
                                // super combo and when the attacker has no chain running.
                                if (!Game1.SuperComboON && NOTcombo)
                                {
                                    m_dSpriteHorizSpeed += (int)(25 * atk) * force;
                                    m_dSpriteVertSpeed -= (int)(20 * atk);
                                }
                                timer = 200 * pctg;

                                score = score + 200;
                                power += (player_stats[(int)attributes.attack] * 20);

                                break;

                            //SUPER KICK STUFF
                            case action.skick:
                                health -= (int)(16f * atk);

                                if (!Game1.SuperComboON && NOTcombo)
                                {
                                    m_dSpriteHorizSpeed += (int)(35 * atk) * force;
                                    m_dSpriteVertSpeed -= (int)(20 * atk);
                                }
                                timer = 300 * pctg;

                                score = score + 300;
                                power += (player_stats[(int)attributes.attack] * 20);

                                break;

                            case action.combo:
                                health -= (int)(7f * atk);
                                timer = (100 * pctg);

                                score = score + 50;
                                break;
                            case action.super:
                                vib = 1f;
                                health -= (int)(30f * atk);
                                m_dSpriteHorizSpeed += (int)(8f * atk) * force;
                                timer = 400 * pctg;

                                score = score + 1000;
                                power +=(player_stats[(int)attributes.attack] * 25);

                                break;
                            case action.sp2:
                                health -= (int)(20f * atk);
                                m_dSpriteVertSpeed -= 25;
                                m_dSpriteHorizSpeed += 10 * force;
                                timer = 10 * pctg;
                                score = score + 450;
                                power += (player_stats[(int)attributes.attack] * 25);
                                break;
                            case action.sblock:
                                m_dSpriteVertSpeed -= 30;
                                m_dSpriteHorizSpeed += 30 * force;
                                timer = 300 * pctg;

                                gobjects.PlaySound(ref Game1.ready,"counter",ref Game1.SBank);
                                score = score + 500;
                                break;

                        }
                        //time taken for the animations to die / time spent in die loop
                        timer = timer + Game1.GameDifficulty * 21.428572f;
                        // The difficulty term adds about 21.43 per level, so a first punch (pctg
                        // 1) at difficulty 7 holds hurt for 200 + 150 = 350. Beginner mode
                        // replaces this with 1, and giant bigguy with 100.
                        if (Game1.BeginnerMODE)
                            timer = 1;

                        //Bigguy super shrink/grow fix
                        if (SUPERMODE && character.Equals("bigguy"))
                            timer = 100;

                        // A human defender's pad rumbles harder for a super (1 against 0.5), while
                        // a bot defender is flagged for its hit reaction.
                        animations[(int)player_state].anim_timer.SetTimer(timer);
                        if (!AI)
                            GamePad.SetVibration(player_num, vib, vib);
                        else
                            aiHit = true;
                    }
                    else
                    {

                        if (CanPlayBlockFX)
                        {
                            blockingCue.Play(Game1.soundFXVolume , Game1.soundFXPitch, Game1.soundFXPan);
                            CanPlayBlockFX = false;
                        }

                        if (!AI)
                            GamePad.SetVibration(player_num, vib * 0.3f, vib * 0.3f);
                    }

                    GamePad.SetVibration(player_num, 0f, 0f);

                    CheckHealth();

                }
            }
        }

        //TakeDamage2 GIST:
        //The player shoves back the player being hit based on ...
        //special movements will have an effect on special variables
        //such as stamina/mana/effect on opposite players get fatigued etc.
        public void TakeDamage2(action attack, bool face_right, float atk, float pctg, ref int score,
            bool NOTcombo, bool BIG_HIT)
        {
            // Used for hits from giant bigguy. Every listed attack knocks back even during a
            // chain, the defender gains more power (40 or 50 × attack), the hurt time has no
            // difficulty or beginner adjustment, and a power block does not launch. When BIG_HIT
            // is set, a guarded hit still goes through as a tenth of the damage, a push and a hurt
            // of 50.
            score = score;
            if (!KO)
            {
                int force = 1;
                float vib = 0.5f;

                if (character.Replace("-", "").Equals("jmaikbot") && SUPERMODE)
                {
                    Game1.shrinkSFX.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                }
                else
                {
                    if (player_state != action.block && player_state != action.airb ||
                        (facing_right == face_right && (player_state == action.block || player_state == action.airb)))
                    {
                        if (!superComboOn)
                            Game1.hitCharSFX.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                        hurtCue.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                        
                        if (!face_right) 
                            force *= -1;

                        if (controller_state[(int)control.pwrup] && controller_state[(int)control.blk] && power >= 100)
                        {
                            player_state = action.sblock;
                            SBLOCKON = true;
                            power -= 100;
                            score_now += 1000;                            
                        }
                        else
                        {
                            //NECESSARY!!!!!
                            player_state = action.hurt;
                            hold_done = true;
                        }

                        animations[(int)player_state].Start_Animation();
                        animations[(int)player_state].done = false;

                        float timer = 0;
                        switch (attack)
                        {
                            case action.punch:
                                health -= (int)(7f * atk);
                                // At bigguy's giant attack of 0.9, a punch pushes (int)(15 × 0.9)
                                // = 13 away from the attacker and 13 upward.
                                m_dSpriteHorizSpeed += (int)(15 * atk) * force;
                                m_dSpriteVertSpeed -= (int)(15 * atk);
                                timer = 200 * pctg;

                                score = score + 100;
                                power += (player_stats[(int)attributes.attack] * 40);

                                break;
                            case action.kick:
                                health -= (int)(9f * atk);
                                m_dSpriteHorizSpeed += (int)(15 * atk) * force;
                                m_dSpriteVertSpeed -= (int)(15 * atk);
                                timer = 300 * pctg;
                                score = score + 150;
                                power += (player_stats[(int)attributes.attack] * 40);
                                break;
                            case action.spunch:
                                health -= (int)(13f * atk);
                                m_dSpriteHorizSpeed += (int)(25 * atk) * force;
                                m_dSpriteVertSpeed -= (int)(20 * atk);
                                timer = 200 * pctg;

                                score = score + 200;
                                power += (player_stats[(int)attributes.attack] * 50);
                                break;

                            //SUPER KICK STUFF
                            case action.skick:
                                health -= (int)(16f * atk);
                                m_dSpriteHorizSpeed += (int)(35 * atk) * force;
                                m_dSpriteVertSpeed -= (int)(20 * atk);
                                timer = 300 * pctg;

                                score = score + 300;
                                power += (player_stats[(int)attributes.attack] * 50);
                                break;

                            case action.combo:
                                health -= (int)(7f * atk);
                                timer = (100 * pctg);

                                score = score + 50;
                                break;

                            case action.super:
                                vib = 1f;
                                health -= (int)(30f * atk);
                                m_dSpriteHorizSpeed += (int)(8f * atk) * force;
                                timer = 400 * pctg;

                                score = score + 1000;                                
                                break;                                

                            case action.sp2:
                                health -= (int)(20f * atk);
                                m_dSpriteVertSpeed -= 25;
                                m_dSpriteHorizSpeed += 10 * force;
                                timer = 10 * pctg;                                
                                score = score + 450;
                                break;

                            case action.sblock:
                                m_dSpriteVertSpeed -= 15;
                                m_dSpriteHorizSpeed += 15 * force;
                                timer = 300 * pctg;

                                gobjects.PlaySound(ref Game1.ready, "counter", ref Game1.SBank);
                                score = score + 500;
                                break;

                        }
                        //time taken for the animations to die / time spent in die loop
                        animations[(int)player_state].anim_timer.SetTimer(timer);
                        // A human defender's pad rumbles, while a bot defender is flagged for its
                        // hit reaction.
                        if (!AI)
                            GamePad.SetVibration(player_num, vib, vib);
                        else
                            aiHit = true;
                    }
                    else
                    {
                        if (BIG_HIT)
                        {
                            // Guarded big hit, for example a super kick at atk 0.9: damage is
                            // (int)14.4 = 14 and health drops by (int)(14 × 0.1) = 1. The push is
                            // (int)9 = 9 sideways and 9 upward, and the fighter is put in hurt
                            // with a timer of 50.
                            float damage = 0;
                            switch (attack)
                            {
                                case action.punch:
                                    damage = (int)(7f * atk);
                                    break;
                                case action.kick:
                                    damage = (int)(9f * atk);
                                    break;
                                case action.spunch:
                                    damage = (int)(13f * atk);
                                    break;

                                    //SUPER KICK STUFF
                                case action.skick:
                                    damage = (int)(16f * atk);
                                    break;

                                case action.combo:
                                    damage = (int)(7f * atk);
                                    break;

                                case action.super:
                                    damage = (int)(7f * atk);
                                    break;
                                case action.sp2:
                                    break;

                                case action.sblock:
                                    break;
                            }
                            m_dSpriteHorizSpeed += (int)(10 * atk) * force;
                            m_dSpriteVertSpeed -= (int)(10 * atk);
                            vib = 1f;
                            health -= (int)(damage * 0.1f);

                            player_state = action.hurt;
                            
                            animations[(int)player_state].anim_timer.SetTimer(50);
                            animations[(int)player_state].Start_Animation();
                        }

                        if (CanPlayBlockFX)
                        {
                            blockingCue.Play(Game1.soundFXVolume , Game1.soundFXPitch, Game1.soundFXPan);
                            CanPlayBlockFX = false;
                        }

                        if (!AI)
                            GamePad.SetVibration(player_num, vib * 0.3f, vib * 0.3f);
                    }

                    GamePad.SetVibration(player_num, 0f, 0f);

                    CheckHealth();
                }
            }
        }

        /// <summary>
        /// Applies a projectile hit. An unguarded hit switches to hurt (or to a power block when
        /// pwrup, block and 100 power are present), credits pts and one combo hit to
        /// Game1.gamers[playerNumber], removes the full damage and pushes by push in the
        /// projectile's direction. A guarded hit costs a fifth of the damage, or a tenth with pwrup
        /// held and 50 power spent (scoring 250), and pushes half as far: damage 15 costs 3, or 1.
        /// </summary>
        public void TakeProjectileDamage(int damage, bool face_right, int push, int playerNumber, int pts)
        {
            if (!KO)
            {
                int force = 1;
                if (!face_right) force *= -1;

                if (character.Replace("-", "").Equals("jmaikbot") && SUPERMODE)
                {
                    Game1.shrinkSFX.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                }
                else
                {
                    if (player_state != action.block && player_state != action.airb ||
                        (facing_right == face_right && (player_state == action.block || player_state == action.airb)))
                    {
                        hurtCue.Play(Game1.soundFXVolume,myPitch,Game1.soundFXPan);

                        if (controller_state[(int)control.pwrup] && controller_state[(int)control.blk] && power >= 100)
                        {
                            player_state = action.sblock;
                            SBLOCKON = true;
                            power -= 100;
                            score_now += 1000;

                        }
                        else
                        {
                            // playerNumber indexes Game1.gamers, so it has to be the shooter's
                            // position there for the score and combo to reach the right fighter.
                            Game1.gamers[playerNumber].score_now += pts;
                            Game1.gamers[playerNumber].combo_counter++;
                            if (Game1.gamers[playerNumber].combo_counter > Game1.gamers[playerNumber].max_combo)
                                Game1.gamers[playerNumber].max_combo = Game1.gamers[playerNumber].combo_counter;


                            //NECESSARY!!!!!
                            player_state = action.hurt;
                            hold_done = true;
                        }
                        // Unlike melee, a projectile hit always uses a hurt time of 200, with no
                        // combo or difficulty scaling.
                        animations[(int)player_state].Start_Animation();
                        animations[(int)player_state].anim_timer.SetTimer(200);
                        animations[(int)player_state].done = false;

                        health -= damage;
                        m_dSpriteHorizSpeed += push * force;

                        if (!AI)
                            GamePad.SetVibration(player_num, 0.5f, 0.5f);
                    }
                    else
                    {
                        if (CanPlayBlockFX)
                        {
                            blockingCue.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan);

                            CanPlayBlockFX = false;
                        }

                        //counter attack...player blocks and counters if special button is pushed
                        if (power >= 50 && controller_state[(int)control.pwrup])
                        {
                            // The power counter costs 50 power, halves the chip damage and scores
                            // 250 for the defender.
                            Game1.shrinkSFX.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                            health -= (int)(damage * 0.1);
                            power -= 50;
                            score_now += 250;
                        }
                        else
                            health -= (int)(damage * 0.2);

                        m_dSpriteHorizSpeed += push * force * 0.5f;

                    }

                    GamePad.SetVibration(player_num, 0f, 0f);

                    CheckHealth();
                }
            }
        }

        //prerequisite: p_combo/combo_counter must initate with 0
        //as default...
        //positive values only
        public float CalculateCombo(bool blocked,bool face_right)
        {
            // Scores a hit for this attacker and returns its damage-timing factor. Unless the
            // defender guards while facing the attacker, combo_counter rises and the factor falls
            // with chain length: 1, 0.7, 0.5, 0.3, 0.2, then 0.1. The second hit starts comboTimer
            // and comboOn. While comboTimer runs, each hit extends it by the time left plus a
            // per-attack bonus scaled by the factor and speed, capped at 1500. attackWindow
            // restarts for every counted hit.
            float timer=200f;
            float reduce = 1;

            if (!blocked || facing_right==face_right)
            {
                combo_counter++;
                if(combo_counter>max_combo)max_combo = combo_counter;

                //increment/update size of string during screen
                combo_string_size = 1.5f;

                switch (combo_counter)
                {
                    case 1: 
                        reduce = 1; break;

                    case 2: 
                        reduce = 0.7f;

                        comboTimer.StartTimer();
                        comboOn = true;
                        break;

                    case 3: 
                        reduce = 0.5f; break;

                    case 4: 
                        reduce = 0.3f; break;

                    case 5: 
                        reduce = 0.2f; break;

                    default:
                        reduce = 0.10f; break;
                }
                //RULE 1

                timer = comboTimer.GetLimit() - comboTimer.GetTimeCount();

                // For example, a second hit as a punch at speed 1 adds 700 × 0.7 × 1 = 490 to the
                // time left and sets the punch animation's timer to 200.
                switch (player_state)
                {
                    case action.punch:
                        timer += (700f * reduce * player_stats[(int)attributes.speed]);
                        animations[(int)player_state].anim_timer.SetTimer(200);
                        break;

                    case action.spunch:
                        timer += (900f * reduce * player_stats[(int)attributes.speed]);
                        animations[(int)player_state].anim_timer.SetTimer(300);
                        break;

                    case action.kick:
                        timer += (800f * reduce * player_stats[(int)attributes.speed]);
                        animations[(int)player_state].anim_timer.SetTimer(200);
                        break;

                    case action.skick:
                        timer += (1000f * reduce * player_stats[(int)attributes.speed]);
                        animations[(int)player_state].anim_timer.SetTimer(300);
                        break;

                    case action.combo:
                        timer += (500f * reduce * player_stats[(int)attributes.speed]);
                        break;

                    case action.sp1:
                        timer += (500f * reduce * player_stats[(int)attributes.speed]);
                        break;

                    case action.sp2:
                        break;

                    case action.win:
                        break;
                }
                
                if (!comboTimer.TimerDone())
                {
                    if (superComboOn || (SUPERMODE && character.ToLower().Equals("bigguy")))
                        Game1.scomboHitFX.Play(Game1.soundFXVolume, myPitch, Game1.soundFXPan);
                    else
                        Game1.comboHitFX.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan);

                    // Holding pwrup spends 10 power to stretch the window by half, before the 1500
                    // cap.
                    if (controller_state[(int)control.pwrup])
                    {
                        if (power >= 10)
                        {
                            power -= 10;
                            timer *= 1.5f;
                        }
                    }

                    if (timer>1500)timer = 1500;
                    
                    comboTimer.SetTimer(timer);
                    comboTimer.StartTimer();

                   
                }

                //RULE2
                //simple rule of thumb...do not zero out this timer due to 
                //multiple calls from player collisions...
                attackWindow.StartTimer();//reset to default
            }

            // The factor becomes pctg in TakeDamage2, shortening the defender's hurt time as the
            // chain grows; a hit that does not count returns 1.
            return reduce;
        }

        /// <summary>
        /// Melee and projectile collision of this fighter against ob2. When the wider boxes
        /// overlap, hit is set and this fighter faces ob2, ob2 may counter; otherwise, once
        /// attackWindow reports done, a block break may apply, and then CalculateCombo and
        /// TakeDamage2 deal the hit. Overlap also calls OnCollision3 to push the bodies apart, and
        /// every projectile of this fighter is tested against ob2 whether or not the bodies touch.
        /// </summary>
        public void OnCollision2(ref player ob2)
        {
            if (ob2.active && !ob2.KO)
            {
                float p_updater;

                if (Collision(ref this.bb2, ref ob2.bb2))
                {
                    if (hit)
                    {
                        // p_updater scales the attack stat passed as atk: 1.2 during a super
                        // combo, and 0 after a cheap block break, which makes that hit deal no
                        // damage.
                        p_updater = 1.0f;

                        if (superComboOn)
                        {
                            p_updater = 1.2f;
                        }

                        //if player is facing opposition...combos/super resets
                        if (facing_right && spriteX < ob2.spriteX)
                        {
                            // ob2 counters with pwrup and block held and 100 power. It pays 100,
                            // scores 500 and enters sblock, this attacker is knocked up 8 and back
                            // 10, and no damage is dealt.
                            if (ob2.controller_state[(int)control.pwrup] && ob2.controller_state[(int)control.blk] && ob2.power >= 100)
                            {
                                int factor = 1;

                                ob2.power -= 100;
                                if (!facing_right) factor *= -1;

                                m_dSpriteVertSpeed -= 8;
                                m_dSpriteHorizSpeed -= 10 * factor;
                                gobjects.PlaySound(ref Game1.ready,"counter",ref Game1.SBank);

                                ob2.score_now += 500;

                                ob2.animations[(int)ob2.player_state].done = true;
                                ob2.player_state = action.sblock;
                                ob2.animations[(int)ob2.player_state].done = false;
                                ob2.animations[(int)ob2.player_state].Start_Animation();

                                return;
                            }

                            // With pwrup, a guard (!ob2.hold_done) is broken. A super punch or
                            // super kick does it for 200 power and scores 1000; a punch or kick
                            // does it for 100 power, scores 500 and deals no damage. Either way
                            // ob2 is set to stand with its guard down, so the hit that follows
                            // counts.
                            if (attackWindow.TimerDone())
                            {
                                if (controller_state[(int)control.pwrup])
                                {
                                    if (power >= 200 && 
                                        !ob2.hold_done && 
                                        (player_state == action.skick || player_state == action.spunch))
                                    {
                                        power -= 200;
                                        score_now += 1000;
                                        ob2.player_state = action.stand;
                                        ob2.hold_done = true;
                                        Game1.scomboHitFX.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan);
                                    }
                                    else if (power >= 100 &&
                                        !ob2.hold_done && 
                                        (player_state == action.punch || player_state == action.kick))
                                    {
                                        power -= 100;
                                        score_now += 500;
                                        p_updater = 0;
                                        ob2.player_state = action.stand;
                                        ob2.hold_done = true;
                                        Game1.scomboHitFX.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan);
                                    }
                                }

                                // ob2's guard decides whether the combo counts; the returned
                                // factor becomes pctg, and !comboOn tells TakeDamage2 whether to
                                // apply knockback.
                                float result = CalculateCombo(!ob2.hold_done,ob2.facing_right);
                                
                                if(SUPERMODE && character.Equals("bigguy"))
                                    ob2.TakeDamage2(player_state, facing_right, player_stats[(int)attributes.attack] * p_updater, result, ref score_now,!comboOn,true);
                                else
                                    ob2.TakeDamage2(player_state, facing_right, player_stats[(int)attributes.attack] * p_updater, result, ref score_now,!comboOn);


                            }

                        }
                        else if (facing_left && spriteX > ob2.spriteX)
                        {
                            // Same counter as the right-facing case. With factor −1, this
                            // attacker, standing to the right of ob2, is pushed a further 10 to
                            // the right, away from ob2.
                            if (ob2.controller_state[(int)control.pwrup] && ob2.controller_state[(int)control.blk] && ob2.power >= 100)
                            {
                                int factor = 1;

                                ob2.power -= 100;
                                if (!facing_right) factor *= -1;

                                m_dSpriteVertSpeed -= 8;
                                m_dSpriteHorizSpeed -= 10 * factor;
                                gobjects.PlaySound(ref Game1.ready, "counter", ref Game1.SBank);

                                ob2.score_now += 500;

                                ob2.animations[(int)ob2.player_state].done = true;
                                ob2.player_state = action.sblock;
                                ob2.animations[(int)ob2.player_state].done = false;
                                ob2.animations[(int)ob2.player_state].Start_Animation();

                                return;
                            }

                            // Same block-break and damage rules as the right-facing case.
                            if (attackWindow.TimerDone())
                            {
                                if (controller_state[(int)control.pwrup])
                                {
                                    if (power >= 200 && !ob2.hold_done && (player_state == action.skick || player_state == action.spunch))
                                    {
                                        power -= 200;
                                        score_now += 1000;
                                        ob2.player_state = action.stand;
                                        ob2.hold_done = true;
                                        Game1.scomboHitFX.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan);
                                    }
                                    else if (power >= 100 && !ob2.hold_done && (player_state == action.punch || player_state == action.kick))
                                    {
                                        power -= 100;
                                        score_now += 500;
                                        p_updater = 0;
                                        ob2.player_state = action.stand;
                                        ob2.hold_done = true;
                                        Game1.scomboHitFX.Play(Game1.soundFXVolume, Game1.soundFXPitch, Game1.soundFXPan);
                                    }
                                }

                                float result = CalculateCombo(!ob2.hold_done,ob2.facing_right);

                                if (SUPERMODE && character.Equals("bigguy"))
                                    ob2.TakeDamage2(player_state, facing_right, player_stats[(int)attributes.attack] * p_updater, result, ref score_now,!comboOn,true);
                                else
                                    ob2.TakeDamage2(player_state, facing_right, player_stats[(int)attributes.attack] * p_updater, result, ref score_now,!comboOn);
                            }

                        }

                    }

                    OnCollision3(ref ob2);
                }

                // Projectile hits are tested on every call, independent of body contact or the
                // attack window.
                foreach (projectile fb in bullets)
                    fb.OnCollision(ref ob2);

                if (bullets2 != null)
                    foreach (projectile fb in bullets2)
                        fb.OnCollision(ref ob2);


            }
        }

        //collision for player hitting itself or another player hitting 
        //another player...can be used on AI detection
        public void OnCollision3(ref player game_object)
        {

            // Pushes overlapping bodies apart using the boxes built with scalingXfactor. In this
            // method the local bb is a copy of the other fighter's box and the local bb2 is a copy
            // of this one's, hiding the fields of the same names. When both fighters move, this
            // one is placed flush against the other. When only this one moves, it is placed flush
            // and its horizontal speed is added to the other's, so walking into a standing
            // opponent pushes it.
            BoundingBox bb = game_object.bb;
            BoundingBox bb2 = this.bb;

            if (this.Collision(ref bb, ref bb2))
            {
                if (moving && game_object.moving)//if other player AND this player is moving, push him/back
                {
                    if (facing_right && game_object.facing_left)
                    {
                        if (spriteX < game_object.spriteX)
                        {
                            // Setting spriteX to the other box's Min.X − scaleX + scalingXfactor
                            // makes this box's Max.X (spriteX + scaleX − scalingXfactor) equal the
                            // other's Min.X when scaleX is positive, so the boxes just touch.
                            spriteX = (int)bb.Min.X - scaleX + scalingXfactor;
                        }
                    }
                    else if (game_object.facing_right && facing_left)
                    {
                        if (spriteX > game_object.spriteX)
                        {
                            // Mirror case: spriteX = other Max.X − scalingXfactor makes this box's
                            // Min.X (spriteX + scalingXfactor) equal the other's Max.X.
                            spriteX = (int)bb.Max.X - scalingXfactor;
                        }
                    }
                    else if (facing_right && game_object.facing_right)
                    {
                        if (bb2.Min.X < bb.Min.X)
                        {
                            spriteX = (int)bb.Min.X - scaleX + scalingXfactor;
                        }
                    }
                    else
                        if (bb2.Max.X > bb.Max.X)
                        {
                            spriteX = (int)bb.Max.X - scalingXfactor;
                        }

                }
                else if (moving)//if not moving but other player....move him/back
                {
                    // Only this fighter is moving: it is placed flush, and its speed passes to the
                    // other fighter as a shove in the same direction.
                    if (facing_right)
                    {
                        if (bb2.Min.X < bb.Min.X && game_object.facing_left)
                        {
                            spriteX = (int)bb.Min.X - scaleX + scalingXfactor;
                            game_object.m_dSpriteHorizSpeed += m_dSpriteHorizSpeed;
                        }
                        else if (bb2.Min.X < bb.Min.X)
                        {
                            spriteX = (int)bb.Min.X - scaleX + scalingXfactor;
                            game_object.m_dSpriteHorizSpeed += m_dSpriteHorizSpeed;
                        }
                    }
                    else
                    {
                        if (game_object.facing_left)
                        {
                            if (bb2.Min.X > bb.Min.X)
                            {
                                spriteX = (int)bb.Max.X - scalingXfactor;
                                game_object.m_dSpriteHorizSpeed += m_dSpriteHorizSpeed;
                            }
                        }
                        else
                        {
                            spriteX = (int)bb.Max.X - scalingXfactor;
                            game_object.m_dSpriteHorizSpeed += m_dSpriteHorizSpeed;
                        }
                    }
                }
            }

        }


    }//end main class
}//end main namespace
