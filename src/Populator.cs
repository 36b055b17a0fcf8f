/*
 * Spawns level objects around the player. At Start it places a band of platforms on screen, and
 * then each unpaused frame rolls chances for clouds, stars, air bubbles, power-ups, penguins and
 * further platforms, with the player's height deciding which kinds are rolled. New objects are
 * placed outside the view on the side the player's Rigidbody2D is moving toward, using
 * CalculateOffScreenTilePosition. Later platforms snap up to rows spaced roughly 4 apart, held in
 * ypos. They stop once the static CurrentPlatformAmount reaches MaxPlatforms or while the player
 * has not launched, and each platform may get a trampoline child.
 */
using System;
using System.Collections.Generic;
using Assets.Resources.Scripts;
using UnityEngine;

public class Populator : MonoBehaviour
{
    /// <summary>
    /// The chance constants are thresholds compared against Random.Range rolls. Because the
    /// comparison direction differs between methods, the exact odds are traced at each use.
    /// </summary>
    private const int SpawnChance = 4;
    private const int TrampolineChance = 10;
    private const float ClooneyChance = 8;
    private const float FuelUpChance = 1;
    private const float BaloonChance = 2;
    private const float AirChance = 2;
    private const float PenguinChance = 1;
    private const float CloudChance = 10;
    private const float StarChance = 250;
    private const int MaxPlatforms = 30;
    private const int InitPlatformAmount = 10;

    /// <summary>
    /// Static, so its count outlives this instance; Start sets it back to 0 before counting the
    /// initial platforms.
    /// </summary>
    public static int CurrentPlatformAmount = 0;

    private GameObject _player;
    private float _screenHeight;
    private float _screenWidth;

    public GameObject platform;
    public GameObject trampoline;
    public GameObject clooney;
    public GameObject cloud;
    public GameObject star;
    public GameObject baloon;
    public GameObject fuelUp;
    public GameObject penguin;
    public GameObject bubble;
    private Rigidbody2D _playerRigid;

    private List<int> ypos;

    // Use this for initialization
    private void Start()
    {
        _player = GameObject.FindGameObjectWithTag("Player");
        _playerRigid = _player.GetComponent<Rigidbody2D>();
        // orthographicSize is half the visible height, and times aspect it gives half the visible
        // width; the position math below treats both as half-extents.
        _screenHeight = Camera.main.orthographicSize;
        _screenWidth = _screenHeight * Camera.main.aspect;
        CurrentPlatformAmount = 0;

        Initialize();

        // Builds 500 rows starting at 0 and stepping by 4, plus a rounded offset that grows by
        // 0.001 per row.
        ypos = new List<int>();
        var y = -4;
        float plusMinus = 0;
        for (var i = 0; i < 500; i++)
        {
            y += 4;
            ypos.Add(y + (int) Math.Round(plusMinus));
            plusMinus += 0.001f;
        }
    }

    private void Initialize()
    {
        // Starts at 2, so eight platforms are placed, for i = 2 through 9.
        for (var i = 2; i < InitPlatformAmount; i++)
        {
            var platformInit = (GameObject) Instantiate(
                platform,
                CalculateInScreenTilePosition(i),
                Quaternion.identity);

            SpawnTrampolineByChance(platformInit);
            CurrentPlatformAmount++;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // When timeScale is 0, nothing is spawned that frame.
        if (Time.timeScale == 0)
            return;

        // Between heights 780 and 800, neither clouds nor stars are spawned.
        if (_player.transform.position.y < 780)
        {
            SpawnCloudsByChance();
        }
        else if (_player.transform.position.y > 800)
        {
            SpawnStarsByChance();
        }

        if (_player.transform.position.y > 850 && Stats.Instance.InfiniteMode)
            SpawnAirBubbleByChance();

        SpawnPowerUpsByChance();

        if (_player.transform.position.y > 80)
            if (_player.transform.position.y < 500)
                SpawnPenguinByChance();

        // Decorations and power-ups above spawn even before launch; only platforms wait for
        // PlayerMovement.Launched and the 30-platform cap.
        if (CurrentPlatformAmount >= MaxPlatforms || !_player.GetComponent<PlayerMovement>().Launched)
            return;

        Populate();
    }

    private void Populate()
    {
        // Int Range excludes its max, so only rolls 0 to 4 continue: 5 in 100 per frame.
        if (UnityEngine.Random.Range(0, 100) > SpawnChance)
            return;

        var offScreenPosition = CalculateOffScreenTilePosition();
        var previousY = 0;
        // Snaps the candidate height up to the next row; for example, y = 9.3 lies between rows 8
        // and 12 and becomes 12. A height at or below 0, exactly on a row, or beyond the last row
        // is left unchanged.
        foreach (var y in ypos)
            if (offScreenPosition.y < y && offScreenPosition.y > previousY)
            {
                offScreenPosition.y = y;
                break;
            }
            else
            {
                previousY = y;
            }


        var platformInstance = (GameObject) Instantiate(
            platform,
            offScreenPosition,
            Quaternion.identity);

        SpawnTrampolineByChance(platformInstance);
        CurrentPlatformAmount++;
    }

    private int CalculateSpawnChance()
    {
        // Scales vertical speed into a chance capped at TrampolineChance. For example, |vy| = 3
        // gives (int)(1.5 × 4) = 6, while |vy| = 10 gives 20 and is capped to 10.
        var velocity = (int) (Math.Abs(_playerRigid.velocity.y) / 2 * SpawnChance);
        Debug.Log(velocity);
        return velocity > TrampolineChance ? TrampolineChance : velocity;
    }

    private void SpawnPowerUpsByChance()
    {
        // Per-frame odds: a clooney spawns with 8 in 1000 outside infinite mode, a balloon with 2
        // in 1000, and fuel with 1 in 4000, but only while rocket charges are above 0.
        if (
            UnityEngine.Random.Range(0, 1000) < ClooneyChance && 
            !Stats.Instance.InfiniteMode)
        {
            var clooneySpawn = CalculateOffScreenTilePosition();
            Instantiate(clooney, clooneySpawn, Quaternion.identity);
        }

        if (UnityEngine.Random.Range(0, 1000) < BaloonChance)
        {
            var baloonSpawn = CalculateOffScreenTilePosition();
            var baloonIn = (GameObject) Instantiate(baloon, baloonSpawn, Quaternion.identity);
            // The sprite is chosen at random from baloon_0 to baloon_3, because int Range excludes
            // 4.
            baloonIn.GetComponent<SpriteRenderer>().sprite =
                Resources.Load<Sprite>("Textures/Baloons/baloon_" + UnityEngine.Random.Range(0, 4));
        }

        if (UnityEngine.Random.Range(0, 4000) < FuelUpChance && Stats.Instance.RocketCharges > 0)
        {
            var fuelSpawn = CalculateOffScreenTilePosition();
            Instantiate(fuelUp, fuelSpawn, Quaternion.identity);
        }
    }

    private void SpawnCloudsByChance()
    {
        // Higher altitude widens the size range; at y = 200, sizeMod is 10 and the added scale
        // falls randomly between 0 and 5.
        var sizeMod = Math.Abs(_player.transform.position.y) * 0.05f;

        // Only rolls 0 to 10 spawn a cloud, which is 11 in 2000.
        if (UnityEngine.Random.Range(0, 2000) > CloudChance)
            return;

        var spawnPosition = CalculateOffScreenTilePosition();

        var zIndexed = new Vector3(spawnPosition.x, spawnPosition.y, 1);
        var cloudIn = (GameObject) Instantiate(cloud, zIndexed, Quaternion.identity);
        var randomizedSize = UnityEngine.Random.Range(0f, 100 + sizeMod * 40) / 100;
        // The z scale is copied from the position's z, which is 1 here.
        var newScale = new Vector3(
            cloudIn.transform.localScale.x + randomizedSize,
            cloudIn.transform.localScale.y + randomizedSize,
            cloudIn.transform.position.z);
        cloudIn.transform.localScale = newScale;
        cloudIn.GetComponent<SpriteRenderer>().sprite =
            Resources.Load<Sprite>("Textures/Clouds/cloud_" + UnityEngine.Random.Range(0, 8));
    }

    private void SpawnPenguinByChance()
    {
        // Only rolls 0 and 1 spawn a penguin, which is 2 in 2000.
        if (UnityEngine.Random.Range(0, 2000) > PenguinChance)
            return;

        var spawnPosition = CalculateOffScreenTilePosition();

        Instantiate(penguin, spawnPosition, Quaternion.identity);
    }

    private void SpawnAirBubbleByChance()
    {
        // Only rolls 0 to 2 spawn a bubble, which is 3 in 1000.
        if (UnityEngine.Random.Range(0, 1000) > AirChance)
            return;

        Instantiate(bubble, CalculateOffScreenTilePosition(), Quaternion.identity);
    }

    private void SpawnStarsByChance()
    {
        // Only rolls 0 to 250 spawn a star, which is 251 in 1000.
        if (UnityEngine.Random.Range(0, 1000) > StarChance)
            return;

        var spawnPosition = CalculateOffScreenTilePosition();
        var zIndexed = new Vector3(spawnPosition.x, spawnPosition.y, 1);
        var starIn = (GameObject) Instantiate(star, zIndexed, Quaternion.identity);
        var randomizedSize = UnityEngine.Random.Range(0, 50) / 100f;
        var newScale = new Vector3(
            starIn.transform.localScale.x + randomizedSize,
            starIn.transform.localScale.y + randomizedSize,
            starIn.transform.position.z);
        starIn.transform.localScale = newScale;
    }

    private void SpawnTrampolineByChance(GameObject spawnedPlatform)
    {
        // Only rolls 0 to 10 spawn a trampoline, which is 11 in 1000. It sits 0.35 above the
        // platform and is parented to it, so it moves and is destroyed together with it.
        if (UnityEngine.Random.Range(0, 1000) > TrampolineChance)
            return;

        var newPosVector =
            new Vector3(spawnedPlatform.transform.position.x,
                spawnedPlatform.transform.position.y + .35f,
                spawnedPlatform.transform.position.z);
        var trampolineSpawn = (GameObject) Instantiate(trampoline, newPosVector, Quaternion.identity);
        trampolineSpawn.transform.parent = spawnedPlatform.transform;
    }

    private Vector3 CalculateInScreenTilePosition(int i)
    {
        var cameraPosition = transform.position;
        // Divides twice the half-height into ten bands, takes band i and shifts it down by 4.6.
        // With orthographicSize 5, i = 2 to 9 gives y from −2.6 to 4.4, and x stays within one
        // half-width of this object's x.
        var yBound = _screenHeight * 2 / InitPlatformAmount * i;

        var randomX =
            UnityEngine.Random.Range(-_screenWidth,
                _screenWidth);

        return new Vector3((cameraPosition.x + randomX),yBound - 4.6f,0f);
    }

    private Vector3 CalculateOffScreenTilePosition()
    {
        var playerProjectedPath = _player.GetComponent<Rigidbody2D>().velocity;
        var cameraPosition = transform.position;
        // y is offset within [0, 2h]. When y ≤ h, x is pushed to [2w, 3w], beyond the side edge;
        // otherwise x stays in [0, 2w] while y is already beyond h.
        var y = UnityEngine.Random.Range(0f, _screenHeight * 2f);
        var x = (y <= _screenHeight
            ? UnityEngine.Random.Range(_screenWidth * 2,
                _screenWidth * 3)
            : UnityEngine.Random.Range(0f, _screenWidth * 2));

        // Velocity signs mirror the offset into the quadrant the player is heading toward. Zero
        // velocity takes the first branch, and an axis of exactly 0 goes to the earliest branch
        // that matches.
        if (playerProjectedPath.x >= 0 && playerProjectedPath.y >= 0)
        {
            x = cameraPosition.x + x;
            y = cameraPosition.y + y;
        }
        else if (playerProjectedPath.x <= 0 && playerProjectedPath.y >= 0)
        {
            x = cameraPosition.x - x;
            y = cameraPosition.y + y;
        }
        else if (playerProjectedPath.x >= 0 && playerProjectedPath.y <= 0)
        {
            x = cameraPosition.x + x;
            y = cameraPosition.y - y;
        }
        else if (playerProjectedPath.x < 0 && playerProjectedPath.y < 0)
        {
            x = cameraPosition.x - x;
            y = cameraPosition.y - y;
        }

        return new Vector3(x, y, 0);
    }
}
