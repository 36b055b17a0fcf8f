/*
 * Runs the clown dress-up shop. Arrow buttons step through the head, body and leg entries of the
 * price tables, swapping textures on the preview and recomputing what the shown outfit costs.
 * Ownership of each item is a property on Stats.Instance whose name comes from the texture path,
 * and a value of 1 means bought. CalculateCost reads those flags, sets each price tag and totals
 * the unowned prices; Buy deducts that total from the wallet, marks the items owned and saves. The
 * last entry of each table is locked while CompletedGame is 0, and Update pulses the size of the
 * locked tags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Assets.Resources.Scripts;

public class CosmeticsManager : MonoBehaviour
{
    private Dictionary<string, int> headDictionary;
    /// <summary>
    /// Index into headDictionary by position; ButtonClicked keeps it between 0 and Count - 1.
    /// </summary>
    private int currentHead = 0;

    private Dictionary<string, int> bodyDictionary;
    private int currentBody = 0;

    private Dictionary<string, int> LegDictionary;
    private int currentLegs = 0;
    /// <summary>
    /// Sum of the prices of the shown parts that are not yet owned, rebuilt by every CalculateCost
    /// and charged by Buy.
    /// </summary>
    private int currentCost;

    public GameObject headDefault;
    public GameObject bodyDefault;
    public GameObject legsDefault;

    public GameObject headCostText;
    public GameObject bodyCostText;
    public GameObject legCostText;

    public GameObject userClowneys;

    public GameObject clownCost;

    public GameObject buyButton;

    public GameObject headPriceTag;
    public GameObject bodyPriceTag;
    public GameObject legPriceTag;

    /// <summary>
    /// Set by CalculateCost for each locked tag; Update animates a tag only while its flag is true.
    /// </summary>
    private bool AnimateHead = false;
    private bool AnimateBody = false;
    private bool AnimateLegs = false;
    /// <summary>
    /// 0 means the head tag is not animating; otherwise it is the time the current grow or shrink
    /// step began. originalScaleHead is the scale to return to, and maxSizeHead tells whether the
    /// tag is shrinking.
    /// </summary>
    private float startTimeHead = 0;
    private Vector3 originalScaleHead;
    private bool maxSizeHead = false;
    private float startTimeBody = 0;
    private Vector3 originalScaleBody;
    private bool maxSizeBody = false;
    private float startTimeLegs = 0;
    private Vector3 originalScaleLegs;
    private bool maxSizeLegs = false;

    public GameObject AlienPanel;

    void Start()
    {
        userClowneys.GetComponent<Text>().text = Stats.Instance.Wallet.ToString();

        currentHead = 0;
        headDictionary = CosmeticDictionaries.HeadDictionary();

        currentBody = 0;
        bodyDictionary = CosmeticDictionaries.BodyDictionary();

        currentLegs = 0;
        LegDictionary = CosmeticDictionaries.LegsDictionary();

        // Basic items are marked owned on every visit, so the default outfit shows as bought and
        // costs nothing.
        Stats.Instance.BasicHead = 1;
        Stats.Instance.BasicBody = 1;
        Stats.Instance.BasicLegs = 1;

        // Needs the dictionaries loaded above, since it indexes them with the current positions.
        CalculateCost();
    }

    void Update()
    {
        if (AnimateHead)
        {
            // On the first frame of a head pulse, start its timer and restart any other tag
            // already pulsing, so all running pulses stay in step. The scale is captured before
            // any resize so it can be restored later.
            if (startTimeHead == 0)
            {
                startTimeHead = Time.time;
                maxSizeHead = false;
                if (startTimeBody != 0)
                {
                    startTimeBody = Time.time;
                    maxSizeBody = false;
                }
                if (startTimeLegs != 0)
                {
                    startTimeLegs = Time.time;
                    maxSizeLegs = false;
                }
                originalScaleHead = headPriceTag.transform.localScale;
            }
            AnimatePriceTag(headPriceTag, originalScaleHead, TextureType.Head);
        }

        if (AnimateBody)
        {
            if (startTimeBody == 0)
            {
                startTimeBody = Time.time;
                maxSizeBody = false;
                if (startTimeHead != 0)
                {
                    startTimeHead = Time.time;
                    maxSizeHead = false;
                }
                if (startTimeLegs != 0)
                {
                    startTimeLegs = Time.time;
                    maxSizeLegs = false;
                }
                // Captured only at the start of a pulse, because reading it mid-pulse would store
                // an enlarged scale.
                originalScaleBody = bodyPriceTag.transform.localScale;
            }
            AnimatePriceTag(bodyPriceTag, originalScaleBody, TextureType.Body);
        }

        if (AnimateLegs)
        {
            if (startTimeLegs == 0)
            {
                startTimeLegs = Time.time;
                maxSizeLegs = false;
                if (startTimeHead != 0)
                {
                    startTimeHead = Time.time;
                    maxSizeHead = false;
                }
                if (startTimeBody != 0)
                {
                    startTimeBody = Time.time;
                    maxSizeBody = false;
                }
                originalScaleLegs = legPriceTag.transform.localScale;
            }
            AnimatePriceTag(legPriceTag, originalScaleLegs, TextureType.Legs);
        }
    }

    private enum TextureType
    {
        Body,
        Head,
        Legs
    }

    /// <summary>
    /// Called by the arrow buttons with their name. Each arrow steps one entry and wraps: HeadLeft
    /// from 0 gives -1, which becomes 11 for the 12 heads, and HeadRight from 11 goes back to 0.
    /// </summary>
    public void ButtonClicked(string button)
    {
        switch (button)
        {
            case "HeadLeft":
                //decrement head clown
                currentHead--;
                if (currentHead < 0)
                {
                    currentHead = headDictionary.Count - 1;
                }
                SetTexture(headDictionary, currentHead, TextureType.Head);
                break;

            case "HeadRight":
                //Increment head Clown
                currentHead++;
                if (currentHead > headDictionary.Count - 1)
                {
                    currentHead = 0;
                }
                SetTexture(headDictionary, currentHead, TextureType.Head);
                break;

            case "BodyLeft":
                //decrement body clown
                currentBody--;
                if (currentBody < 0)
                {
                    currentBody = bodyDictionary.Count - 1;
                }
                SetTexture(bodyDictionary, currentBody, TextureType.Body);
                break;

            case "BodyRight":
                //Increment body Clown
                currentBody++;
                if (currentBody > bodyDictionary.Count - 1)
                {
                    currentBody = 0;
                }
                SetTexture(bodyDictionary, currentBody, TextureType.Body);
                break;

            case "LegsLeft":
                //decrement legs clown
                currentLegs--;
                if (currentLegs < 0)
                {
                    currentLegs = LegDictionary.Count - 1;
                }
                SetTexture(LegDictionary, currentLegs, TextureType.Legs);

                break;

            case "LegsRight":
                //Increment legs Clown
                currentLegs++;
                if (currentLegs > LegDictionary.Count - 1)
                {
                    currentLegs = 0;
                }
                SetTexture(LegDictionary, currentLegs, TextureType.Legs);
                break;
        }
        // Runs for any button string, even one that matches no case, so the tags and the total
        // always reflect the current indexes.
        CalculateCost();
    }

    /// <summary>
    /// Loads the texture at the entry's key and shows it on the matching preview part.
    /// </summary>
    private void SetTexture(Dictionary<string, int> dictionary, int current, TextureType textureEnum)
    {
        Texture _texture = (Texture)Resources.Load(dictionary.Keys.ElementAt(current));

        if (textureEnum == TextureType.Head)
        {
            headDefault.GetComponent<RawImage>().texture = _texture;
        }

        if (textureEnum == TextureType.Body)
        {
            bodyDefault.transform.FindChild("BodyDefault").GetComponent<RawImage>().texture = _texture;

            // Arms are separate textures whose paths add a suffix to the body key, e.g.
            // "Textures/Cosmetics/Body/Funky Body Left Arm". They are looked up from
            // bodyDictionary and currentBody rather than from the parameters.
            Texture _leftArm = (Texture)Resources.Load(bodyDictionary.Keys.ElementAt(currentBody) + " Left Arm");
            Texture _rightArm = (Texture)Resources.Load(bodyDictionary.Keys.ElementAt(currentBody) + " Right Arm");

            bodyDefault.transform.FindChild("LeftArmDefault").GetComponent<RawImage>().texture = _leftArm;
            bodyDefault.transform.FindChild("RightArmDefault").GetComponent<RawImage>().texture = _rightArm;
        }

        if (textureEnum == TextureType.Legs)
        {
            // Legs are drawn from two per-leg textures whose paths add " Left Leg" or " Right Leg"
            // to the legs key.
            Texture _leftLeg = (Texture)Resources.Load(LegDictionary.Keys.ElementAt(currentLegs) + " Left Leg");
            Texture _rightLeg = (Texture)Resources.Load(LegDictionary.Keys.ElementAt(currentLegs) + " Right Leg");

            legsDefault.transform.FindChild("RightLegDefault").GetComponent<RawImage>().texture = _rightLeg;
            legsDefault.transform.FindChild("LeftLegDefault").GetComponent<RawImage>().texture = _leftLeg;
        }
    }

    /// <summary>
    /// Rebuilds the total and every tag in three passes, one per part. In each pass the ownership
    /// block runs first and the lock block after it, because the lock overwrites the tag's texture
    /// and text. Example: Abraham Head unowned (10000), Basic Body owned and Funky Legs unowned
    /// (1000) give 11000 and the buy sprite.
    /// </summary>
    public void CalculateCost()
    {
        currentCost = 0;

        // Cleared first, so only the tags found locked in this pass keep animating.
        AnimateHead = false;
        AnimateBody = false;
        AnimateLegs = false;

        string _var = GetVariableName(headDictionary, currentHead);

        // The flag is read by reflection and compared as text, so only a value whose string is "1"
        // counts as owned. GetProperty returns null for a name with no matching public property,
        // and the call then throws.
        if (Stats.Instance.GetType().GetProperty(_var).GetValue(Stats.Instance, null).ToString() != "1")
        {
            ToPrice("HeadPriceTag");
            currentCost += headDictionary.Values.ElementAt(currentHead);
            headCostText.GetComponent<Text>().text = headDictionary.Values.ElementAt(currentHead).ToString();
        }
        else
        {
            headCostText.GetComponent<Text>().text = string.Empty;
            ToBought("HeadPriceTag");
        }

        // Index 11 is locked before the game is completed: the tag shows a lock with no price,
        // becomes clickable and starts pulsing. Its price is still in currentCost from the block
        // above.
        if (currentHead == 11 && Stats.Instance.CompletedGame == 0)
        {
            headCostText.GetComponent<Text>().text = string.Empty;
            Texture _texture = (Texture)Resources.Load(@"Textures/Cosmetics/pricetaglockedflipped");
            headPriceTag.GetComponent<RawImage>().texture = _texture;
            headPriceTag.GetComponentInChildren<Image>().enabled = false;
            headPriceTag.GetComponent<Button>().interactable = true;
            AnimateHead = true;
        }
        else
        {
            // Leaving a locked entry stops the pulse. The tag returns to the scale saved when the
            // pulse began and the timer goes back to the 0 sentinel, so the next pulse captures a
            // fresh scale.
            headPriceTag.GetComponent<Button>().interactable = false;
            if (startTimeHead != 0)
            {
                headPriceTag.transform.localScale = originalScaleHead;
                startTimeHead = 0;
            }
        }

        _var = GetVariableName(bodyDictionary, currentBody);

        if (Stats.Instance.GetType().GetProperty(_var).GetValue(Stats.Instance, null).ToString() != "1")
        {
            ToPrice("BodyPriceTag");
            currentCost += bodyDictionary.Values.ElementAt(currentBody);
            bodyCostText.GetComponent<Text>().text = bodyDictionary.Values.ElementAt(currentBody).ToString();
        }
        else
        {
            bodyCostText.GetComponent<Text>().text = string.Empty;
            ToBought("BodyPriceTag");
        }

        if (currentBody == 6 && Stats.Instance.CompletedGame == 0)
        {
            bodyCostText.GetComponent<Text>().text = string.Empty;
            Texture _texture = (Texture)Resources.Load(@"Textures/Cosmetics/pricetaglockedflipped");
            bodyPriceTag.GetComponent<RawImage>().texture = _texture;
            bodyPriceTag.GetComponentInChildren<Image>().enabled = false;
            bodyPriceTag.GetComponent<Button>().interactable = true;
            AnimateBody = true;
        }
        else
        {
            bodyPriceTag.GetComponent<Button>().interactable = false;
            if (startTimeBody != 0)
            {
                bodyPriceTag.transform.localScale = originalScaleBody;
                startTimeBody = 0;
            }
        }

        _var = GetVariableName(LegDictionary, currentLegs);

        if (Stats.Instance.GetType().GetProperty(_var).GetValue(Stats.Instance, null).ToString() != "1")
        {
            ToPrice("LegPriceTag");
            currentCost += LegDictionary.Values.ElementAt(currentLegs);
            legCostText.GetComponent<Text>().text = LegDictionary.Values.ElementAt(currentLegs).ToString();
        }
        else
        {
            legCostText.GetComponent<Text>().text = string.Empty;
            ToBought("LegPriceTag");
        }

        // Leg tags use textures without the flipped suffix, as in ToBought.
        if (currentLegs == 6 && Stats.Instance.CompletedGame == 0)
        {
            legCostText.GetComponent<Text>().text = string.Empty;
            Texture _texture = (Texture)Resources.Load(@"Textures/Cosmetics/pricetaglocked");
            legPriceTag.GetComponent<RawImage>().texture = _texture;
            legPriceTag.GetComponentInChildren<Image>().enabled = false;
            legPriceTag.GetComponent<Button>().interactable = true;
            AnimateLegs = true;
        }
        else
        {
            legPriceTag.GetComponent<Button>().interactable = false;
            if (startTimeLegs != 0)
            {
                legPriceTag.transform.localScale = originalScaleLegs;
                startTimeLegs = 0;
            }
        }

        Sprite _sprite;
        // A total of 0 means every shown part is owned, so the button shows the select sprite and
        // Buy only records the selection.
        if (currentCost == 0)
        {
            _sprite = Resources.Load<Sprite>(@"Textures/Cosmetics/selectButton");
        }
        else
        {
            _sprite = Resources.Load<Sprite>(@"Textures/Cosmetics/buybutton");
        }
        buyButton.GetComponent<Image>().sprite = _sprite;
        clownCost.GetComponent<Text>().text = currentCost.ToString();
    }

    /// <summary>
    /// Shows the bought texture on the tag object found by name and hides its child price image;
    /// the leg tag uses a different texture from the head and body tags. GameObject.Find returns
    /// only active objects, so the tag must be active.
    /// </summary>
    private void ToBought(string bodyPart)
    {
        Texture _texture;
        if (bodyPart == @"LegPriceTag")
        {
            _texture = (Texture)Resources.Load(@"Textures/Cosmetics/boughttag");
        }
        else
        {
            _texture = (Texture)Resources.Load(@"Textures/Cosmetics/pricetagboughtflipped");
        }

        GameObject _gObject = GameObject.Find(bodyPart);
        _gObject.GetComponent<RawImage>().texture = _texture;
        _gObject.GetComponentInChildren<Image>().enabled = false;
    }

    /// <summary>
    /// Reverses ToBought: the plain price tag, with its price image shown again.
    /// </summary>
    private void ToPrice(string bodyPart)
    {
        Texture _texture = (Texture)Resources.Load(@"Textures/Cosmetics/pricetag");
        GameObject _gObject = GameObject.Find(bodyPart);
        _gObject.GetComponent<RawImage>().texture = _texture;
        _gObject.GetComponentInChildren<Image>().enabled = true;
    }

    /// <summary>
    /// Does nothing while a locked index is shown before completion, or when the wallet holds less
    /// than currentCost. Otherwise the cost is deducted, e.g. a wallet of 12000 and a cost of 11000
    /// leave 1000. All three shown parts are marked owned (already owned ones are simply set to 1
    /// again), the selection is stored, preferences are saved, and CalculateCost redraws the tags.
    /// </summary>
    public void Buy()
    {
        if (Stats.Instance.CompletedGame == 0)
        {
            if (currentHead == 11 || currentBody == 6 || currentLegs == 6)
            {
                return;
            }
        }

        if (Stats.Instance.Wallet >= currentCost)
        {
            Stats.Instance.Wallet -= currentCost;
            SaveInPreferences();
            SaveSelected();
            Camera.main.GetComponent<PlayerPrefsManager>().SavePrefs();
            userClowneys.GetComponent<Text>().text = Stats.Instance.Wallet.ToString();
            // With every shown part now owned, the total becomes 0 and the button changes to
            // select.
            CalculateCost();
        }
    }

    private void SaveSelected()
    {
        Stats.Instance.SelectedHead = currentHead;
        Stats.Instance.SelectedBody = currentBody;
        Stats.Instance.SelectedLegs = currentLegs;
    }

    /// <summary>
    /// Writes a boxed int 1 by reflection, so the Stats property must accept an int or SetValue
    /// throws.
    /// </summary>
    private void SaveClown(Dictionary<string, int> dictionary, int current)
    {
        string _var = GetVariableName(dictionary, current);
        Stats.Instance.GetType().GetProperty(_var).SetValue(Stats.Instance, 1, null);
    }

    /// <summary>
    /// Turns a key into the Stats property name: the fourth slash segment with spaces and hyphens
    /// removed, e.g. "Textures/Cosmetics/Head/Blue-Orange Head" gives BlueOrangeHead. A key with
    /// fewer than four segments makes the index throw.
    /// </summary>
    private static string GetVariableName(Dictionary<string, int> dictionary, int current)
    {
        string _var = dictionary.Keys.ElementAt(current);
        _var = _var.Split('/')[3].Replace(" ", string.Empty).Replace("-", string.Empty);
        return _var;
    }

    private void SaveInPreferences()
    {
        SaveClown(headDictionary, currentHead);
        SaveClown(bodyDictionary, currentBody);
        SaveClown(LegDictionary, currentLegs);
    }

    /// <summary>
    /// Pulses a tag between its saved scale and a per-part target (3 for the head, 3.5 for the
    /// body, 4.5 for the legs), one second each way. Vector3.Lerp clamps its factor to 1, so after
    /// a second the scale reaches the end point, the == check passes, the direction flips and the
    /// timer restarts. Example: 0.5 s into growing, the head tag is halfway between its saved scale
    /// and 3.
    /// </summary>
    private void AnimatePriceTag(GameObject priceTag, Vector3 _originalScale, TextureType part)
    {
        //Animate head priceTag
        if (part == TextureType.Head)
        {
            Vector3 _targetScale = new Vector3(3f, 3f, 3f);
            float _Time = Time.time - startTimeHead;
            float _Percentage = _Time / 1f;
            if (!maxSizeHead)
            {
                priceTag.transform.localScale = Vector3.Lerp(_originalScale, _targetScale, _Percentage);

                if (priceTag.transform.localScale == _targetScale)
                {
                    maxSizeHead = true;
                    startTimeHead = Time.time;
                }
            }
            else
            {
                priceTag.transform.localScale = Vector3.Lerp(_targetScale, _originalScale, _Percentage);

                if (priceTag.transform.localScale == _originalScale)
                {
                    maxSizeHead = false;
                    startTimeHead = Time.time;
                }
            }
        }

        if (part == TextureType.Body)
        {
            Vector3 _targetScale = new Vector3(3.5f, 3.5f, 3.5f);
            float _Time = Time.time - startTimeBody;
            float _Percentage = _Time / 1f;
            if (!maxSizeBody)
            {
                priceTag.transform.localScale = Vector3.Lerp(_originalScale, _targetScale, _Percentage);

                if (priceTag.transform.localScale == _targetScale)
                {
                    maxSizeBody = true;
                    startTimeBody = Time.time;
                }
            }
            else
            {
                priceTag.transform.localScale = Vector3.Lerp(_targetScale, _originalScale, _Percentage);

                if (priceTag.transform.localScale == _originalScale)
                {
                    maxSizeBody = false;
                    startTimeBody = Time.time;
                }
            }
        }

        if (part == TextureType.Legs)
        {
            Vector3 _targetScale = new Vector3(4.5f, 4.5f, 4.5f);
            float _Time = Time.time - startTimeLegs;
            float _Percentage = _Time / 1f;
            if (!maxSizeLegs)
            {
                priceTag.transform.localScale = Vector3.Lerp(_originalScale, _targetScale, _Percentage);

                if (priceTag.transform.localScale == _targetScale)
                {
                    maxSizeLegs = true;
                    startTimeLegs = Time.time;
                }
            }
            else
            {
                priceTag.transform.localScale = Vector3.Lerp(_targetScale, _originalScale, _Percentage);

                if (priceTag.transform.localScale == _originalScale)
                {
                    maxSizeLegs = false;
                    startTimeLegs = Time.time;
                }
            }
        }
    }

    /// <summary>
    /// Shows the child named AlienPanel under the AlienPanel object; RemoveAlienPanel hides it
    /// again.
    /// </summary>
    public void ShowAlienPanel()
    {
        var alienPanel = AlienPanel.transform.FindChild("AlienPanel").gameObject;
        alienPanel.SetActive(true);
    }

    public void RemoveAlienPanel()
    {
        var alienPanel = AlienPanel.transform.FindChild("AlienPanel").gameObject;
        alienPanel.SetActive(false);
    }
}
