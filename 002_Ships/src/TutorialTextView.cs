/*
 * Shows tutorial dialog lines one at a time with a typewriter reveal, acting as a queued command.
 * AddTextInQueue stores a line's character sprites, cloud and text in four parallel queues. Each
 * Execute takes the next entry from all of them, reveals it and waits for a click. It then
 * dispatches EndUseCommandSignal.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TutorialTextView : MonoBehaviour, ICommand
{
    private TMP_Text m_textMeshPro;
    
    public SpriteRenderer leftPos;
    public SpriteRenderer rightPos;

    /// <summary>
    /// These queues get one entry per AddTextInQueue call, with null on the unused side, so they
    /// stay aligned with the text queue.
    /// </summary>
    public Queue<Sprite> leftPositions = new Queue<Sprite>();
    public Queue<Sprite> rightPositions = new Queue<Sprite>();
    public Queue<Sprite> cloudQueue = new Queue<Sprite>();

    public Image dialogCloud;

    [SerializeField] private Sprite leftCloud;
    [SerializeField] private Sprite rightCloud;
    
    private Queue<string> text = new Queue<string>();

    private bool needEnd = false;
    
    public Signal<ICommand> EndUseCommandSignal
    {
        get { return _endUseCommandSignal; }
    }
    public Signal<ICommand> _endUseCommandSignal = new Signal<ICommand>();

    protected void Awake()
    {
        // A TMP_Text component is required on the same object.
        m_textMeshPro = GetComponent<TMP_Text>();
        m_textMeshPro.enableWordWrapping = true;
        m_textMeshPro.alignment = TextAlignmentOptions.TopLeft;
    }

    protected void Start()
    {
        // TickUpdate listens for clicks so a reveal can be skipped.
        Common.TickUpdateSignal.AddListener(TickUpdate);
    }

    public void AddTextInQueue(Sprite sprite, bool isLeft, string t)
    {
        if(isLeft)
        {
            leftPositions.Enqueue(sprite);
            rightPositions.Enqueue(null);
            cloudQueue.Enqueue(leftCloud);
        }
        else
        {
            rightPositions.Enqueue(sprite);
            leftPositions.Enqueue(null);
            cloudQueue.Enqueue(rightCloud);
        }
        this.text.Enqueue(t);
    }

    public void Execute()
    {
        Common.mono.StartCoroutine(SetText());
    }

    private IEnumerator SetText()
    {
        // Waits 1 second before showing each line.
        yield return new WaitForSeconds(1);

        var tempSprite = leftPositions.Dequeue();
        // A null sprite keeps the previous character on that side.
        if (tempSprite != null && leftPos != null)
            leftPos.sprite = tempSprite;

        var tempSprite2 = rightPositions.Dequeue();
        if ( tempSprite2 != null && rightPos != null)
            rightPos.sprite = tempSprite2;

        m_textMeshPro.text = text.Dequeue();
        dialogCloud.sprite = cloudQueue.Dequeue();

        string labelText = m_textMeshPro.text;
        string blankText = m_textMeshPro.text;
		// Forces a mesh update so textInfo.characterCount counts the new text rather than the old
		// one.
		m_textMeshPro.ForceMeshUpdate();
        var totalVisibleCharacters = m_textMeshPro.textInfo.characterCount;
        var counter = 0;
        var visibleCount = 0;
        needEnd = false;
        
        while (true)
        {
            // The loop breaks when visibleCount reaches the total, so the modulo never wraps. A
            // 40-character line takes about 40 steps of 0.03 s, roughly 1.2 s.
            visibleCount = counter % (totalVisibleCharacters + 1);
            m_textMeshPro.maxVisibleCharacters = visibleCount;

            // A click during the reveal sets needEnd and shows the full line at once.
            if (visibleCount >= totalVisibleCharacters || needEnd)
            {
                m_textMeshPro.text = labelText;
                m_textMeshPro.maxVisibleCharacters = totalVisibleCharacters;
                // This 0.3 s pause means the click that skipped the reveal cannot also finish the
                // line.
                yield return new WaitForSeconds(0.3f);
                m_textMeshPro.text = blankText;
                break;
            }
            counter += 1;
            yield return new WaitForSeconds(0.03f);
        }

        // GetKeyDown is checked each frame, so ending the line needs a new click after the pause.
        yield return new WaitWhile(()=> !Input.GetKeyDown(KeyCode.Mouse0));
        EndUseCommandSignal.Dispatch(this);
    }

    private void TickUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            // Only the reveal loop reads this flag, and SetText resets it for each line.
            needEnd = true;
        }
    }
}
