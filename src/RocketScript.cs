/*
 * Drives the rocket boost button. Charges starts as its Inspector value plus the saved
 * Stats.Instance.RocketCharges, and each boost spends one charge, plays sound and particles, and
 * calls PlayerMovement.Boost. The button stays disabled for the two seconds the Boost coroutine
 * runs, so it cannot start another boost meanwhile.
 */
using Assets.Resources.Scripts;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RocketScript : MonoBehaviour
{
    public ParticleSystem System;
    public Text BoosterText;
    public int Charges;
    private GameObject _boosterButton;

    // Use this for initialization
    private void Start()
    {
        Charges += Stats.Instance.RocketCharges;
        BoosterText.text = Charges.ToString();
        _boosterButton = GameObject.FindGameObjectWithTag("BoosterButton");
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void RocketBoost()
    {
        if (Charges > 0)
            StartCoroutine(Boost());
    }

    /// <summary>
    /// The particles stop after one second and the sound after two.
    /// </summary>
    private IEnumerator Boost()
    {
        _boosterButton.GetComponent<Button>().interactable = false;
        GetComponent<AudioSource>().Play();
        System.GetComponent<ParticleSystem>().Play();
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>().Boost();
        Charges--;
        BoosterText.text = Charges.ToString();
        yield return new WaitForSeconds(1);
        System.GetComponent<ParticleSystem>().Stop();
        yield return new WaitForSeconds(1);
        GetComponent<AudioSource>().Stop();
        _boosterButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Adds one charge without any upper limit and refreshes the label.
    /// </summary>
    public void AddCharge()
    {
        Charges++;
        BoosterText.text = Charges.ToString();
    }
}
