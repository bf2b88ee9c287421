/*
 * Keeps scene props in step with the replayed task number. After task 2 the loose filter is
 * destroyed and a "SetFilter" copy follows the filter door. At task 2 or below that copy is
 * removed, and after task 9 the sugar cube is destroyed. While DataImporter is browsing, the
 * filter and sugar are recreated at their starting positions. A right-hand model is created when
 * playback starts and destroyed when it stops. The spawn flags stop a new copy from being made on
 * each frame.
 */
using UnityEngine;

public class ObjectSpawner : MonoBehaviour
{

    public bool spawn_filter;
    public bool spawnSetFilter;
    public bool spawn_sugar;
    public bool spawnRightHand;

    public GameObject filter;
    public GameObject setFilter;
    public GameObject sugar;
    public GameObject handRight;

    public GameObject new_filter;
    public GameObject newSetFilter;
    public GameObject new_sugar;
    public GameObject newHandRight;

    Vector3 position_filter;
    Vector3 position_sugar;

    int current_task;
    private DataImporter script_DataImporter;

    // Use this for initialization
    void Start()
    {
        spawn_filter = true;
        spawn_sugar = true;
        spawnRightHand = false;

        script_DataImporter = GameObject.Find("DataImporter").GetComponent<DataImporter>();
        // Start positions are captured once from the scene objects, so recreated copies appear
        // where the originals began.
        position_filter = GameObject.Find("Filter").transform.position;
        position_sugar = GameObject.Find("CubeSugar").transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        current_task = script_DataImporter.taskNumber;
        // Looked up by name each frame because the objects are destroyed and recreated; recreated
        // copies are renamed to keep these lookups working.
        new_filter = GameObject.Find("Filter");
        new_sugar = GameObject.Find("CubeSugar");

        Vector3 position_door = GameObject.Find("FilterDoor").transform.position;
        // The spawner tracks the filter door at an offset of 0.2, 0.8 and 0.3.
        transform.position = new Vector3(position_door.x + 0.2f, position_door.y + 0.8f, position_door.z + 0.3f);

        if (script_DataImporter.playing)
        {
            if (!spawnRightHand)
            {
                newHandRight = Instantiate(handRight, Vector3.zero, Quaternion.identity);
                spawnRightHand = true;
            }
        }
        else
        {
            Destroy(newHandRight);
            spawnRightHand = false;
        }


        if (current_task > 2)
        {
            Destroy(new_filter);
            spawn_filter = false;


            if (!spawnSetFilter)
            {
                newSetFilter = Instantiate(setFilter, position_door, Quaternion.identity);
                newSetFilter.name = "SetFilter";
                spawnSetFilter = true;
            }
            // Repositioned every frame so the set filter stays on the door as it moves.
            newSetFilter.transform.position = position_door;
        }

        if (current_task <= 2)
        {
            Destroy(newSetFilter);
            spawnSetFilter = false;
        }

        if (current_task > 9)
        {
            Destroy(new_sugar);
            spawn_sugar = false;
        }

          // Opening the browser restores the props that earlier tasks removed, ready for the next
          // file.
          if (script_DataImporter.browsing)
        {
            InstantiateFilter();
            InstantiateSugar();

        }

    }


    public void InstantiateFilter()
    {
        if (!spawn_filter)
        {
            new_filter = Instantiate(filter, position_filter, Quaternion.identity);
            new_filter.name = "Filter";
            spawn_filter = true;
        }
    }

    public void InstantiateSugar()
    {
        if (!spawn_sugar)
        {
            new_sugar = Instantiate(sugar, position_sugar, Quaternion.identity);
            new_sugar.name = "CubeSugar";
            spawn_sugar = true;
        }
    }
}
