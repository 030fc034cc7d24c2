using UnityEngine;

public class TestEvent_WaitAllEnemiesDie : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
