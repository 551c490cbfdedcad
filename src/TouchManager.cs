/*
 * Keeps a single TouchManager across scenes, using the same tag and Instance checks as
 * QuestManager. Each frame while b_enable is true, it spawns the touch prefab at the clicked world
 * point on layer i_Layer. f_TouchTime grows while any object tagged Touch exists and drops to zero
 * once none does; when disabled, both the timer and spawning pause.
 */
using UnityEngine;

public class TouchManager : SingletonMonoBehaviour<TouchManager>
{
    public GameObject touch;
    public float f_TouchTime;
    public int i_Layer;
    public bool b_enable = true;
    public void Awake()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("TouchManager");
        if (objs.Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }

        if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }
    }
    // Use this for initialization
    void Start()
    {
        
    }

    public void CL_Default()
    {
        i_Layer = 0;
    }

    public void CL_Zoom1()
    {
        i_Layer = 8;
    }

    public void CL_Zoom2()
    {
        i_Layer = 9;
    }

    public void CL_Zoom3()
    {
        i_Layer = 10;
    }

    
    void Update()
    {
        if (b_enable)
        {// do nosing
        }
        else
            return;
        

        if (GameObject.FindWithTag("Touch") != null)
        {
            f_TouchTime += Time.deltaTime;
        }
        else
        {
            f_TouchTime = 0.0f;
        }

        if (Input.GetMouseButtonDown(0))
        {
            Vector3 pos = Input.mousePosition;
            pos = Camera.main.ScreenToWorldPoint(pos);
            GameObject touchObj = Instantiate(touch, pos, Quaternion.identity) as GameObject;
            // Layer 0 is the default set by CL_Default; the zoom setters use 8, 9 and 10.
            touchObj.layer = this.i_Layer;
            
        }

    }
}
