/*
 * Runs one farm plot through three stages kept in idgiaidoan: 0 is an empty plot that opens the
 * tree selection dialog, 1 is growing, and 2 waits for harvest. Start restores the stage, crop id
 * and turns from ManagerGame and PlayerPrefs, keyed by idme plus the map name. StartTreePt plants
 * a crop and ChayCayPt counts timeclock down each second, swapping sprites and moving to stage 2
 * at zero. A press held past 0.1 s clears khoa so its release is ignored, while a quick tap acts
 * on the current stage.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class RuongCS : MonoBehaviour
{
    public int idme;
    public int idcaynow;
    public int timept;
    public int expTree;
    public int turnTre;
    public int idgiaidoan;
    public int timedachay;
    public Sprite[] imgcay;
    public Sprite[] imgdat;
    SpriteRenderer anhidme;
    SpriteRenderer anhcay;
    GameObject tree;
    GameObject luoipositme;
    public GameObject Clock;
    DongHoAllGame csdongho;
    public int timeclock;
    /// <summary>
    /// True means a release counts as a tap; demtgkhoa sets it false once a press has lasted 0.1 s.
    /// </summary>
    bool khoa = true;
    public GameObject effect;
    bool khoavacham;
    Coroutine demkhoa;
    ManagerGame mManager;

    void Start()
    {
        mManager = ManagerGame.Instance;
        tree = gameObject.transform.GetChild(0).gameObject;
        tree.GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 1;
        anhcay = tree.GetComponent<SpriteRenderer>();
        anhidme = gameObject.GetComponent<SpriteRenderer>();
        csdongho = Clock.GetComponent<DongHoAllGame>();
        // A nonzero stage stored in the manager overrides the serialized value; a stored zero
        // leaves the inspector value in place.
        if (mManager.idGiaidoan[idme] != 0)
        {
            idgiaidoan = mManager.idGiaidoan[idme];
        }
        if (idgiaidoan == 1)
        {
            turnTre = PlayerPrefs.GetInt("turn" + idme + mManager.namemap);
            idcaynow = PlayerPrefs.GetInt("idcayruong" + idme + mManager.namemap);
            if (mManager.timeStartLuoi[idme] > 0)
            {
                // Seconds already grown, e.g. planted at 1000 and now 1030 gives 30, which
                // StartTreePt subtracts from timept.
                timedachay = mManager.TimeNow - mManager.timeStartLuoi[idme];
            }
            if (mManager.TurnTree[idme] > 0)
            {
                turnTre = mManager.TurnTree[idme];
            }
            StartTreePt(idcaynow);
        }
        else if (idgiaidoan == 2)
        {
            anhidme.sprite = imgdat[1];
            idcaynow = mManager.idcayruong[idme];
            anhcay.sprite = mManager.caythuhoach[idcaynow];
            turnTre = mManager.TurnTree[idme];
            if (turnTre > 0)
            {
                // The sprite cache is filled here only when turns remain.
                imgcay[0] = mManager.caymam[idcaynow];
                imgcay[1] = mManager.caytrung[idcaynow];
                imgcay[2] = mManager.caythuhoach[idcaynow];
            }
        }
        // hd is looked up 0.1 s after Start, so it stays null until then.
        Invoke("findHint", 0.1f);
    }

    void findHint()
    {
        hd = HDAllGame.Instance;
    }

    void OnMouseDown()
    {
        // Pointer id 0 over a UI element means the press landed on UI, so the plot ignores it.
        if (!EventSystem.current.IsPointerOverGameObject(0) && khoa == true && gameObject.GetComponent<RuongCS>().enabled == true)
        {
            demkhoa = StartCoroutine(demtgkhoa());
        }
    }

    IEnumerator demtgkhoa()
    {
        yield return new WaitForSeconds(0.1f);
        khoa = false;
    }

    HDAllGame hd;

    void OnMouseUp()
    {
        if (khoa == true && gameObject.GetComponent<RuongCS>().enabled == true)
        {
            // A quick release cancels the pending timer so the next press starts from a locked
            // state again.
            if (demkhoa != null)
            {
                khoa = true;
                StopCoroutine(demkhoa);
            }
            if (!EventSystem.current.IsPointerOverGameObject(0))
            {
                ControllerSound.sound.Sound2(1);
                iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.1f, 1.1f, 0), "time", 0.1f, "easetype",
                iTween.EaseType.linear));
                StartCoroutine(scaleSmall());
                if (idgiaidoan == 0)
                {
                    if (hd.idhd[0] >= 1 && hd.idhd[1] == 0)
                    {
                        hd.tathdchoncay();
                    }
                    Singleton<SelectTree>.Instance.ShowDaiLog(gameObject);
                }
                else if (idgiaidoan == 1)
                {
                    csdongho.Dem(timeclock);
                }
                else if (idgiaidoan == 2)
                {
                    // With no turns left, harvesting clears the plot back to stage 0 and erases
                    // the start time in both the manager and PlayerPrefs.
                    if (turnTre == 0)
                    {
                        anhidme.sprite = imgdat[0];
                        idgiaidoan = 0;
                        anhcay.sprite = null;
                        mManager.idGiaidoan[idme] = idgiaidoan;
                        PlayerPrefs.SetInt("idgiaidoan" + idme + mManager.namemap, 0);
                        mManager.timeStartLuoi[idme] = 0;
                        PlayerPrefs.SetInt("timestart" + idme + mManager.namemap, 0);
                    }
                    else if (turnTre > 0)
                    {
                        // The start time is reset first, so the replant saves its own.
                        mManager.timeStartLuoi[idme] = 0;
                        StartTreePt(idcaynow);
                    }
                    // Runs after either branch, so every harvest reports its crop id.
                    Singleton<SelectTree>.Instance.AddMinus(idcaynow, true);
                    Instantiate(effect, transform.position, Quaternion.identity);
                }
            }
        }
        else if (khoa == false && gameObject.GetComponent<RuongCS>().enabled == true)
        {
            khoa = true;
        }
    }

    IEnumerator scaleSmall()
    {
        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 0), "time", 0.1f, "easetype",
        iTween.EaseType.linear));
    }

    /// <summary>
    /// Sets sprites, saves stage 1 and the crop id, and records a start time only when none is
    /// stored, so a plot resumed from Start keeps its original start.
    /// </summary>
    public void StartTreePt(int idcay)
    {
        idcaynow = idcay;
        imgcay[0] = mManager.caymam[idcay];
        imgcay[1] = mManager.caytrung[idcay];
        imgcay[2] = mManager.caythuhoach[idcay];
        timept = Singleton<SelectTree>.Instance.timept[idcay];
        anhcay.sprite = imgcay[0];
        anhidme.sprite = imgdat[1];
        idgiaidoan = 1;
        mManager.idGiaidoan[idme] = idgiaidoan;
        PlayerPrefs.SetInt("idgiaidoan" + idme + mManager.namemap, idgiaidoan);
        mManager.idcayruong[idme] = idcay;
        PlayerPrefs.SetInt("idcayruong" + idme + mManager.namemap, idcay);
        if (mManager.timeStartLuoi[idme] == 0)
        {
            mManager.LuuTimeNow(idme);
        }
        // With timept 60 and timedachay 30 the clock shows 30; timedachay returns to 0 when growth
        // ends, so a replant gets the full timept.
        timeclock = timept - timedachay;
        StartCoroutine(ChayCayPt());
    }

    /// <summary>
    /// Each call handles one tick and starts a fresh copy of itself after a one second wait instead
    /// of looping.
    /// </summary>
    IEnumerator ChayCayPt()
    {
        if (timeclock > 0)
        {
            // Integer math: for timept 60 the middle sprite appears once timeclock reaches 40,
            // after a third of the time has passed.
            if (timeclock <= 2 * timept / 3 && anhcay.sprite != imgcay[1])
            {
                anhcay.sprite = imgcay[1];
            }
        }
        else if (timeclock <= 0)
        {
            // Reached on the tick after timeclock hits 0: shows the harvest sprite, spends one
            // turn if any remain, and saves stage 2.
            anhcay.sprite = imgcay[2];
            timedachay = 0;
            if (turnTre > 0)
            {
                turnTre--;
                mManager.TurnTree[idme] = turnTre;
                PlayerPrefs.SetInt("turn" + idme + mManager.namemap, turnTre);
            }
            idgiaidoan = 2;
            mManager.idGiaidoan[idme] = idgiaidoan;
            PlayerPrefs.SetInt("idgiaidoan" + idme + mManager.namemap, idgiaidoan);

        }
        yield return new WaitForSeconds(1);
        // Trace from 1: wait, drop to 0, start again; that call harvests, waits, and stops here
        // since 0 is not above 0.
        if (timeclock > 0)
        {
            timeclock--;
            StartCoroutine(ChayCayPt());
        }
    }
}
