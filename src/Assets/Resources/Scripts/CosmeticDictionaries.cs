/*
 * Builds three lookup tables, one per clown part, each mapping a texture path under the Resources
 * folder to a price. Every call creates and fills a new dictionary, so each caller gets its own
 * copy, and Add throws if a key repeats. Entries are read by position elsewhere, so the order in
 * which they are added matters.
 */
using System.Collections.Generic;

namespace Assets.Resources.Scripts
{
    public static class CosmeticDictionaries
    {
        /// <summary>
        /// Keys must keep four slash-separated segments, because the last one, stripped of spaces
        /// and hyphens, becomes the name of an ownership property; for example, "Blue-Orange Head"
        /// becomes BlueOrangeHead.
        /// </summary>
        public static Dictionary<string, int> HeadDictionary()
        {
            Dictionary<string, int> headDictionary = new Dictionary<string, int>();
            // A price of 0 adds nothing to the total cost of a selection.
            headDictionary.Add(@"Textures/Cosmetics/Head/Basic Head", 0);
            headDictionary.Add(@"Textures/Cosmetics/Head/Abraham Head", 10000);
            headDictionary.Add(@"Textures/Cosmetics/Head/Abraham Sunglasses Head", 15000);
            headDictionary.Add(@"Textures/Cosmetics/Head/Blue-Orange Head", 1500);
            headDictionary.Add(@"Textures/Cosmetics/Head/Green-Red Head", 1500);
            headDictionary.Add(@"Textures/Cosmetics/Head/No Hat Head", 1000);
            headDictionary.Add(@"Textures/Cosmetics/Head/Sunglasses Head", 2500);
            headDictionary.Add(@"Textures/Cosmetics/Head/Irish Head", 7500);
            headDictionary.Add(@"Textures/Cosmetics/Head/Biker Head", 15000);
            headDictionary.Add(@"Textures/Cosmetics/Head/Lion Head", 15000);
            headDictionary.Add(@"Textures/Cosmetics/Head/Yeti Head", 15000);
            // Added last, this entry is index 11 of 12, the head index that stays locked until the
            // game is completed. Alien Body and Alien Legs likewise sit at index 6.
            headDictionary.Add(@"Textures/Cosmetics/Head/Alien Head", 0);
            return headDictionary;
        }

        public static Dictionary<string, int> BodyDictionary()
        {
            Dictionary<string, int> bodyDictionary = new Dictionary<string, int>();
            bodyDictionary.Add(@"Textures/Cosmetics/Body/Basic Body", 0);
            bodyDictionary.Add(@"Textures/Cosmetics/Body/Abraham Body", 10000);
            bodyDictionary.Add(@"Textures/Cosmetics/Body/Irish Body", 7500);
            bodyDictionary.Add(@"Textures/Cosmetics/Body/Biker Body", 15000);
            bodyDictionary.Add(@"Textures/Cosmetics/Body/Lion Body", 15000);
            bodyDictionary.Add(@"Textures/Cosmetics/Body/Funky Body", 1000);
            bodyDictionary.Add(@"Textures/Cosmetics/Body/Alien Body", 0);
            return bodyDictionary;
        }

        public static Dictionary<string, int> LegsDictionary()
        {
            Dictionary<string, int> legsDictionary = new Dictionary<string, int>();
            legsDictionary.Add(@"Textures/Cosmetics/Legs/Basic Legs", 0);
            legsDictionary.Add(@"Textures/Cosmetics/Legs/Abraham Legs", 10000);
            legsDictionary.Add(@"Textures/Cosmetics/Legs/Funky Legs", 1000);
            legsDictionary.Add(@"Textures/Cosmetics/Legs/Irish Legs", 7500);
            legsDictionary.Add(@"Textures/Cosmetics/Legs/Biker Legs", 12500);
            legsDictionary.Add(@"Textures/Cosmetics/Legs/Lion Legs", 10000);
            legsDictionary.Add(@"Textures/Cosmetics/Legs/Alien Legs", 0);
            return legsDictionary;
        }
    }
}
