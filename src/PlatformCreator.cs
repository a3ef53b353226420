/*
 * Builds the run's platforms from pooled pieces. Awake chooses classic or snow assets by the saved
 * level type, then calls CreatePlatform NumberOfPlatforms times while advancing a running forward
 * offset. Each platform is a new NewPlatform instance holding a start edge, PlatformLength middle
 * sections and a flipped end edge, all spawned at the shared position _pPos and then moved by a
 * random gap, shift, height and yaw plus the offset. Platforms after the first are filled by
 * CreateGemOrObstacle with obstacles, gem trails or bonus pickups, and every platform gets a box
 * collider sized to its length.
 */
using UnityEngine;

public class PlatformCreator : MonoBehaviour
{
    /// <summary>
    /// Static, so only the first creator to wake looks the controller up.
    /// </summary>
    private static GameController _gc;
    /// <summary>
    /// Marker for the previous record; it is parented to the first platform whose start passes that
    /// record.
    /// </summary>
    private static Transform _lastRec;
    public Transform[] Gem;
    public Transform[] GemSnow;
    private Transform _gemCopy;
    /// <summary>
    /// Loop cursor in CreateGemOrObstacle, kept as a field and advanced by 2 per slot, with 2 more
    /// after a bonus or obstacle.
    /// </summary>
    private int _gemIndex;
    /// <summary>
    /// Lateral offset shared by consecutive gems in one trail.
    /// </summary>
    private int _gemShift;
    /// <summary>
    /// Gems left in the current trail; once it drops below zero a new shift and length are drawn.
    /// </summary>
    private int _gemTrail;
    public Transform NewPlatform;
    internal Transform NewPlatformCopy;
    public Transform[] Obstacle;
    public Transform[] ObstacleSnow;
    internal Transform ObstacleCopy;
    /// <summary>
    /// Left at 0 by the first call; Awake adds the value from each call to TotalPlatformLength.
    /// </summary>
    internal int PlatformGap;
    internal int PlatformHeight;
    internal int PlatformIndex;
    internal int PlatformLength;
    /// <summary>
    /// Zero only before the first platform, which is how CreatePlatform skips the gap, shift and
    /// fill for that one.
    /// </summary>
    internal int PlatformOldLength;
    internal int PlatformRotate;
    internal float PlatformShift;
    internal float PlatformWidth;
    internal Transform SectionCopy;
    public Transform SectionEdge;
    public Transform SectionEdgeSnow;
    internal int SectionIndex;
    public Transform SectionMiddle;
    public Transform SectionMiddleSnow;
    /// <summary>
    /// Running forward distance that Awake passes to CreatePlatform as the next offset.
    /// </summary>
    internal int TotalPlatformLength;
    public Transform Cluster;

    private int _gameMode;
    /// <summary>
    /// Once true, no more record checks are made.
    /// </summary>
    private bool _lastRecPassed;
    public GameObject GemsPoolClassic;
    public GameObject GemsPoolSnow;
    public GameObject ObstaclePoolClassic;
    public GameObject ObstaclePoolSnow;
    public GameObject PlatformPoolClassic;
    public GameObject PlatformPoolSnow;
    private Vector3 _pPos;
    /// <summary>
    /// Previous best read from PlayerPrefs "Record"; a value below 200 marks the marker as already
    /// passed.
    /// </summary>
    private int _recordAnterior;
    public Transform Star;
    /// <summary>
    /// Chance per slot of placing a bonus; it grows by 0.003 per filled platform while _temStar is
    /// set and resets to 0 after each bonus.
    /// </summary>
    private float _starSeed;
    /// <summary>
    /// Nonzero values of _temBonus and _temStar allow Cluster and Star bonuses.
    /// </summary>
    private int _temBonus;
    private int _temStar;
    public MeshRenderer[] tuneis;
    public Material SnowTuneis;

    public float GemRate = 0.5f;
    /// <summary>
    /// Trail lengths drawn from this range are truncated to int.
    /// </summary>
    public Vector2 GemTrailRange = new Vector2(3, 5);
    public int NumberOfPlatforms = 3;
    public float ObstacleRate = 0.5f;
    public Vector2 PlatformGapRange = new Vector2(5, 10);
    public Vector2 PlatformHeightRange = new Vector2(-2, 1);
    public Vector2 PlatformLengthRange = new Vector2(20, 30);
    public Vector2 PlatformRotateRange = new Vector2(-4, 4);
    public Vector2 PlatformShiftRange = new Vector2(0, 0);
    public Vector2 PlatformWidthRange = new Vector2(1.5f, 2);
    public float SectionLength = 3;
    public float JetpackOffset = 1;
    
    void Awake()
    {
        if (!_gc)
        {
            _gc = GameObject.Find("GameController").GetComponent<GameController>();
        }

        _lastRec = GameObject.Find("LastRecord").transform;
        _gameMode = PlayerPrefs.GetInt("GameMode", 0);

        // Both flags are read through EncryptedPlayerPrefs.
        _temStar = EncryptedPlayerPrefs.GetInt("Double", 0);
        _temBonus = EncryptedPlayerPrefs.GetInt("Bonus", 0);

        _recordAnterior = PlayerPrefs.GetInt("Record", 0);

        if (PlayerPrefs.GetInt("SelectedLevelType", 0) == 0)
        {
            GemsPoolClassic.active = true;
            ObstaclePoolClassic.active = true;
            PlatformPoolClassic.active = true;
        }
        else //SNOW
        {
            // Snow levels turn off the object tagged "Lava".
            GameObject.FindWithTag("Lava").active = false;
            // Swapping the arrays lets the rest of the class use snow pieces without further
            // branching.
            Gem = GemSnow;
            Obstacle = ObstacleSnow;
            SectionEdge = SectionEdgeSnow;
            SectionMiddle = SectionMiddleSnow;

            GemsPoolSnow.active = true;
            ObstaclePoolSnow.active = true;
            PlatformPoolSnow.active = true;

            foreach (MeshRenderer m in tuneis)
            {
                m.material = SnowTuneis;
            }
        }

        // A previous record below 200 gets no marker.
        if (_recordAnterior == 0 || _recordAnterior < 200)
        {
            _lastRecPassed = true;
        }

        PlatformIndex = 0;
        while (PlatformIndex < NumberOfPlatforms)
        {
            CreatePlatform(TotalPlatformLength);
            // Platform span plus gap; with PlatformLength 25, SectionLength 3 and gap 7 it adds
            // 27*3+7 = 88. SectionLength is truncated to int here.
            TotalPlatformLength += (PlatformLength + 2) * (int) SectionLength + PlatformGap;
            PlatformIndex++;
        }
    }

    public void CreatePlatform(int offset)
    {
        // A new instance, not a pooled one, placed at the creator's position; every piece below is
        // spawned at its position.
        NewPlatformCopy = Instantiate(NewPlatform, transform.position, Quaternion.identity) as Transform;
        if (NewPlatformCopy != null)
        {
            NewPlatformCopy.name = "Plataform";
            NewPlatformCopy.tag = "Platform";
            _pPos = NewPlatformCopy.position;
        }

        SectionCopy = CriaRecicla("Platforms", SectionEdge);

        SectionCopy.parent = NewPlatformCopy;
        // Each section is turned -90 degrees about world X after spawning.
        SectionCopy.Rotate(Vector3.right*-90, Space.World);


        if (!_lastRecPassed)
        {
            // Example: TotalDistance 0, offset 176 and record 300 give 221, which is not above
            // 300, so the marker waits for a later platform.
            if (_gc.TotalDistance + offset + 45f > _recordAnterior)
            {
                _lastRec.position = _pPos + Vector3.up*5.0f;
                _lastRec.parent = NewPlatformCopy;
                _lastRecPassed = true;
            }
        }

        PlatformWidth = Random.Range(PlatformWidthRange.x, PlatformWidthRange.y);
        // Width is clamped to at least 0.4.
        if (PlatformWidth < 0.4)
        {
            PlatformWidth = 0.4f;
        }
        SectionCopy.localScale = new Vector3(PlatformWidth, SectionCopy.localScale.y, SectionCopy.localScale.z);

        PlatformOldLength = PlatformLength;
        // The float from the range is truncated, so 20..30 mostly yields 20 to 29.
        PlatformLength = (int) Random.Range(PlatformLengthRange.x, PlatformLengthRange.y);
        if (PlatformLength < 1)
        {
            PlatformLength = 1;
        }

        if (NewPlatformCopy != null)
        {
            NewPlatformCopy.GetComponent<Platform>().PlatformLength = PlatformLength;
            SectionIndex = 0;
            while (SectionIndex < PlatformLength)
            {
                SectionCopy = CriaRecicla("Platforms", SectionMiddle);
                // Middle section i sits (i+1)*SectionLength forward; with 3 that is 3, 6, 9 and so
                // on.
                SectionCopy.Translate(Vector3.forward*(SectionIndex + 1)*SectionLength, Space.World);
                SectionCopy.localScale = new Vector3(PlatformWidth, SectionCopy.localScale.y, SectionCopy.localScale.z);
                SectionCopy.parent = NewPlatformCopy.transform;
                SectionCopy.Rotate(Vector3.right*-90, Space.World);
                SectionIndex++;
            }
        }

        SectionCopy = CriaRecicla("Platforms", SectionEdge);
        // The end edge goes PlatformLength*SectionLength forward and 0.1 down, and the extra
        // 180-degree turn about Y makes it face back along the platform.
        SectionCopy.Translate(Vector3.forward*PlatformLength*SectionLength - Vector3.up*0.1f, Space.World);
        SectionCopy.localScale = new Vector3(PlatformWidth, SectionCopy.localScale.y, SectionCopy.localScale.z);
        if (NewPlatformCopy != null)
        {
            SectionCopy.parent = NewPlatformCopy.transform;
        }
        SectionCopy.Rotate(Vector3.right*-90, Space.World);
        SectionCopy.Rotate(Vector3.up*180, Space.World);

        if (PlatformOldLength > 0)
        {
            PlatformGap = (int) Random.Range(PlatformGapRange.x, PlatformGapRange.y);
            if (NewPlatformCopy != null)
            {
                NewPlatformCopy.Translate(Vector3.forward*PlatformGap, Space.World);
            }

            // Pickups and obstacles are spread across four times the width to either side of the
            // centre.
            CreateGemOrObstacle(PlatformWidth*-4, PlatformWidth*4);

            if (_temStar > 0)
            {
                _starSeed += 0.003f;
            }

            PlatformShift = Random.Range(PlatformShiftRange.x, PlatformShiftRange.y);
            if (NewPlatformCopy != null)
            {
                NewPlatformCopy.Translate(Vector3.right*PlatformShift, Space.World);
            }
        }

        // The cast truncates toward zero, so a roll of -1.7 gives -1.
        PlatformHeight = (int) Random.Range(PlatformHeightRange.x, PlatformHeightRange.y);
        if (NewPlatformCopy != null)
        {
            NewPlatformCopy.Translate(Vector3.up*PlatformHeight, Space.World);
        }

        PlatformRotate = (int) Random.Range(PlatformRotateRange.x, PlatformRotateRange.y);
        if (NewPlatformCopy != null)
        {
            NewPlatformCopy.Rotate(Vector3.up*PlatformRotate, Space.World);
            // The run offset is applied last, along world forward, after the random yaw.
            NewPlatformCopy.Translate(Vector3.forward*offset, Space.World);
        }

        if (NewPlatformCopy != null)
        {
            BoxCollider bc = (BoxCollider) NewPlatformCopy.gameObject.AddComponent(typeof (BoxCollider));
            // Length covers the middle sections plus the two edges less one; PlatformLength 20 and
            // SectionLength 3 give 22*3-1 = 65.
            bc.size = new Vector3(PlatformWidth*10, 1, (PlatformLength + 2)*SectionLength - 1);
            int total = (int)((PlatformLength + 2) * SectionLength - 1);
            // The collider's forward centre uses a divisor chosen by the rounded length; 65 uses
            // 2.95, so the centre is about 22 forward and 0.5 down, and unlisted lengths use 2.4.
            switch (total)
            {
                case 32:
                    bc.center = Vector3.forward*(total/5.81f) - Vector3.up*0.5f;
                    break;
                case 43:
                    bc.center = Vector3.forward*(total/3.91f) - Vector3.up*0.5f;
                    break;
                case 54:
                    bc.center = Vector3.forward*(total/3.27f) - Vector3.up*0.5f;
                    break;
                case 65:
                    bc.center = Vector3.forward*(total/2.95f) - Vector3.up*0.5f;
                    break;
                case 76:
                    bc.center = Vector3.forward*(total/2.76f) - Vector3.up*0.5f;
                    break;
                case 87:
                    bc.center = Vector3.forward*(total/2.64f) - Vector3.up*0.5f;
                    break;
                default:
                    bc.center = Vector3.forward*(total/2.4f) - Vector3.up*0.5f;
                    break;
            }
        }
    }

    public void CreateGemOrObstacle(float leftLimit, float rightLimit)
    {
        // With SectionLength 3 and PlatformLength 20, slots run from -1 up to below 61, two units
        // apart.
        for (_gemIndex = -(int) SectionLength + 2; _gemIndex < (PlatformLength + 1)*SectionLength - 2; _gemIndex += 2)
        {
            if (_temStar > 0 || _temBonus > 0)
            {
                if (_starSeed > Random.value)
                {
                    Transform tempStar;
                    if (_temStar > 0 && _temBonus > 0)
                    {
                        // Integer Random.Range(1, 3) returns 1 or 2, so Star and Cluster are
                        // equally likely.
                        if (Random.Range(1, 3) == 1)
                        {
                            tempStar = PoolManager.Pools["Gems"].Spawn(Star, _pPos, Quaternion.identity);
                        }
                        else
                        {
                            tempStar = PoolManager.Pools["Gems"].Spawn(Cluster, _pPos, Cluster.rotation);
                        }
                    }
                    else if (_temStar > 0)
                    {
                        tempStar = PoolManager.Pools["Gems"].Spawn(Star, _pPos, Quaternion.identity);
                    }
                    else
                    {
                        tempStar = PoolManager.Pools["Gems"].Spawn(Cluster, _pPos, Cluster.rotation);
                    }

                    _starSeed = 0;
                    tempStar.parent = NewPlatformCopy;
                    tempStar.localPosition = Vector3.zero;
                    // Bonuses sit one unit up, one unit past the slot, and one unit right of a
                    // random lateral position.
                    tempStar.Translate(Vector3.forward*(_gemIndex + 1) + Vector3.right*(Random.Range(leftLimit, rightLimit) + 1) + Vector3.up, Space.World);
                    _gemIndex += 2;
                    continue;
                }
            }

            // Obstacles never appear in game mode 1; that mode gets only gems and bonuses.
            if (ObstacleRate > Random.value && _gameMode != 1)
            {
                ObstacleCopy = CriaRecicla("Obstacles", Obstacle);
                ObstacleCopy.parent = NewPlatformCopy;
                ObstacleCopy.localPosition = Vector3.zero;
                // Gives the obstacle a random yaw before it is moved into place.
                ObstacleCopy.GetComponent<Obstacle>().doRotation();
                ObstacleCopy.Translate(Vector3.forward*(_gemIndex + 1) + Vector3.right*Random.Range(leftLimit, rightLimit), Space.World);
                _gemIndex += 2;
            }
            else
            {
                _gemCopy = CriaRecicla("Gems", Gem);
                _gemCopy.parent = NewPlatformCopy;
                _gemCopy.localPosition = Vector3.zero;
                _gemCopy.rotation = Random.rotation;

                // Consecutive gems share _gemShift while _gemTrail counts down; the first gem uses
                // shift 0 and brings the count to -1, so the next gem starts a new trail.
                if (_gemTrail >= 0)
                {
                    _gemTrail--;
                }
                else
                {
                    _gemShift = (int) Random.Range(leftLimit, rightLimit);
                    _gemTrail = (int) Random.Range(GemTrailRange.x, GemTrailRange.y);
                }
                _gemCopy.Translate(Vector3.forward*_gemIndex + Vector3.up*0.5f + Vector3.right*_gemShift, Space.World);
            }
        }
    }

    /// /////////////////////////
    // CRIA RECICLA
    /// /////////////////////////
    private Transform CriaRecicla(string pool, Transform[] array)
    {
        // Spawns a random element of the array from the named pool.
        Transform tempLine = PoolManager.Pools[pool].Spawn(array[Random.Range(0, array.Length)], _pPos, Quaternion.identity);
        // The position is set again after Spawn so the piece starts exactly at _pPos.
        tempLine.position = _pPos;
        return tempLine;
    }

    private Transform CriaRecicla(string pool, Transform obj)
    {
        Transform tempLine = PoolManager.Pools[pool].Spawn(obj, _pPos, Quaternion.identity);
        tempLine.position = _pPos;
        return tempLine;
    }
}
