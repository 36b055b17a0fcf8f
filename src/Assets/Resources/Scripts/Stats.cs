/*
 * Holds the game's progress, settings and per-run counters in one object that every caller reaches
 * through Stats.Instance, so a value written in one place is read back unchanged anywhere else
 * while the process runs. Every property is a plain auto-property with no initializer, so ints
 * start at 0, floats at 0f and bools at false until a caller sets them, and no setter checks
 * ranges or links one property to another.
 */
namespace Assets.Resources.Scripts {
    public class Stats
    {
        /// <summary>
        /// Null until Instance is first read; after that it always refers to the same object.
        /// </summary>
        private static Stats instance;

        /// <summary>
        /// Private, so Instance is the only way to obtain a Stats.
        /// </summary>
        private Stats() { }

        public static Stats Instance
        {
            get
            {
                return instance ?? (instance = new Stats());
            }
        }

        public int Time { get; set; }

        public int Clowneys { get; set; }

        public float HeightReached { get; set; }

        public float Wallet { get; set; }

        public int CannonLevel { get; set; }

        public int MovementLevel { get; set; }

        public int BaloonLevel { get; set; }

        public int RocketCharges { get; set; }

        public int RocketUnlocked { get; set; }

        public int RocketSpeed { get; set; }

        public int CannonConfetti { get; set; }

        public int ClowneyAmount { get; set; }

        public int ClowneyMultiplier { get; set; }

        public int BirdPooUpgrade { get; set; }

        public const int RocketUnlockHeight = 250;
        
        public int TutorialAimShootandMove { get; set; }

        public int TutorialBounceAndClowneys { get; set; }

        public int TutorialCollectingClowneys { get; set; }

        public int TutorialCollectingCoffeebeans { get; set; }

        public int TutorialRocket { get; set; }

        public float HeightHighScore { get; set; }

        public int HelmetUnlocked { get; set; }

        public int TutorialAir { get; set; }

        public int HelmetUpgrade { get; set; }

        public int AlphaPlayer { get; set; }

        public int BetaPlayer { get; set; }

        /// <summary>
        /// Nothing in this class resets these per-run counters, so clearing them between runs is
        /// left to callers.
        /// </summary>
        public int BouncesThisRun { get; set; }

        public int PenguinsThisRun { get; set; }

        public int BalloonsThisRun { get; set; }

        public int TrampolinesThisRun { get; set; }

        public int CoffeebeansThisRun { get; set; }

        /// <summary>
        /// Each head, body and legs part has its own independent int.
        /// </summary>
        public int AbrahamHead { get; set; }
        public int AbrahamSunglassesHead { get; set; }
        public int BasicHead { get; set; }
        public int BikerHead { get; set; }
        public int BlueOrangeHead { get; set; }
        public int GreenRedHead { get; set; }
        public int IrishHead { get; set; }
        public int LionHead { get; set; }
        public int NoHatHead { get; set; }
        public int SunglassesHead { get; set; }
        public int YetiHead { get; set; }
        public int AlienHead { get; set; }

        public int AbrahamBody { get; set; }
        public int BasicBody { get; set; }
        public int BikerBody { get; set; }
        public int FunkyBody { get; set; }
        public int IrishBody { get; set; }
        public int LionBody { get; set; }
        public int AlienBody { get; set; }

        public int AbrahamLegs { get; set; }
        public int BasicLegs { get; set; }
        public int BikerLegs { get; set; }
        public int FunkyLegs { get; set; }
        public int IrishLegs { get; set; }
        public int LionLegs { get; set; }
        public int AlienLegs { get; set; }

        public float MusicVolume { get; set; }

        public float SoundsVolume { get; set; }

        public bool LandedInBath { get; set; }

        /// <summary>
        /// The selected values are stored apart from the per-part properties, and this class never
        /// checks that a selected part has been unlocked.
        /// </summary>
        public int SelectedHead { get; set; }

        public int SelectedBody { get; set; }

        public int SelectedLegs { get; set; }

        public bool InfiniteMode { get; set; }

        public int MoonReached { get; set; }

        public int CompletedGame { get; set; }
    }
}
