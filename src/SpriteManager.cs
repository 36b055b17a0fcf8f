/*
 * Dresses the player at scene start from the saved selections. Each Selected* index in Stats picks
 * the key at that position in a CosmeticDictionaries dictionary, and that key serves as the
 * Resources path of the sprite. Arm and leg sprites reuse the body or legs key with " Left Arm", "
 * Right Arm", " Left Leg" or " Right Leg" appended.
 */
using Assets.Resources.Scripts;
using System.Linq;
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        // ElementAt walks the key enumeration, so the index depends on the dictionary's key order.
        // An index past the last key throws, and a selection that was never saved loads as 0 and
        // picks the first key.
        var headSprite = Resources.Load(
            CosmeticDictionaries.HeadDictionary().Keys.ElementAt(Stats.Instance.SelectedHead),
            typeof(Sprite)) as Sprite;
        GameObject.Find("Head").GetComponent<SpriteRenderer>().sprite = headSprite;

        var bodySprite = Resources.Load(CosmeticDictionaries.BodyDictionary().Keys.ElementAt(Stats.Instance.SelectedBody),
            typeof(Sprite)) as Sprite;
        var bodyLeftArmSprite = Resources.Load(
            CosmeticDictionaries.BodyDictionary().Keys.ElementAt(Stats.Instance.SelectedBody) + " Left Arm",
            typeof(Sprite)) as Sprite;
        var bodyRightArmSprite =
            Resources.Load(
                CosmeticDictionaries.BodyDictionary().Keys.ElementAt(Stats.Instance.SelectedBody) + " Right Arm",
                typeof(Sprite)) as
                Sprite;
        GameObject.Find("Body").GetComponent<SpriteRenderer>().sprite = bodySprite;
        GameObject.Find("LeftArm").GetComponent<SpriteRenderer>().sprite = bodyLeftArmSprite;
        GameObject.Find("RightArm").GetComponent<SpriteRenderer>().sprite = bodyRightArmSprite;

        // For legs, only the left and right variants are loaded.
        var legsLeftSprite = Resources.Load(
            CosmeticDictionaries.LegsDictionary().Keys.ElementAt(Stats.Instance.SelectedLegs) + " Left Leg",
            typeof(Sprite)) as
            Sprite;
        var legsRightSprite = Resources.Load(
            CosmeticDictionaries.LegsDictionary().Keys.ElementAt(Stats.Instance.SelectedLegs) + " Right Leg",
            typeof(Sprite)) as
            Sprite;
        GameObject.Find("LeftLeg").GetComponent<SpriteRenderer>().sprite = legsLeftSprite;
        GameObject.Find("RightLeg").GetComponent<SpriteRenderer>().sprite = legsRightSprite;
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
