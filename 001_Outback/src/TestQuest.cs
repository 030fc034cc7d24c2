/*
 * Test harness that names three scene actors from the dropdown captions and spawns a fresh quest
 * canvas, exiting any running one first.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestQuest : MonoBehaviour
{
    [SerializeField] private Dropdown m_PlayerDropdown;
    [SerializeField] private Dropdown m_ActorOneDropdown;
    [SerializeField] private Dropdown m_ActorTwoDropdown;
    [SerializeField] private GameObject m_QuestCanvas;

    [SerializeField] private Actor m_ActorPlayer;
    [SerializeField] private Actor m_ActorOne;
    [SerializeField] private Actor m_ActorTwo;

    private GameObject currentQuestCanvas;

    public void StartQuest()
    {
        if (currentQuestCanvas == null)
        {
            initQuestCanvas();
        }
        else
        {
            // ExitQuest destroys the old canvas and its speech canvases before a new one is
            // created.
            currentQuestCanvas.GetComponent<QuestCanvas>().ExitQuest();
            initQuestCanvas();
        }
    }
    private void initActor(Dropdown dropdown, Actor actor)
    {
        actor.SetName = dropdown.captionText.text;
    }

    private void initQuestCanvas()
    {
        initActor(m_PlayerDropdown, m_ActorPlayer);
        initActor(m_ActorOneDropdown, m_ActorOne);
        initActor(m_ActorTwoDropdown, m_ActorTwo);
   

        // The names are set before instantiation, so any canvas created here sees them from its
        // Start onward.
        currentQuestCanvas = Instantiate(m_QuestCanvas);
        currentQuestCanvas.SetActive(true);
    }
}
