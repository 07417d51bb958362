/*
 * Tracks the player's cash, share price and turns left, and shows them in three UI texts. Changes
 * arrive through ChangeMoney, ChangeShareValue and ChangeTurnsLeft, and the labels only refresh
 * when UpdateTexts is called. Money and share changes tied to a card are also summed per card in
 * two dictionaries. UpdateTexts turns those sums into queued floating-text entries, one per card,
 * and clears them. Update spawns one queued entry every 0.1 seconds. Start must run before any
 * change call, because it creates the dictionaries and the queue.
 */
using System.Collections.Generic;
using UnityEngine;
public class GameManager : MonoBehaviour
{
    public static GameManager _current;
    public static GameManager current
    {
        get {
            // Finds the scene's GameManager on first use and caches it; stays null if the scene
            // has none.
            if (_current == null) {
                _current = FindObjectOfType<GameManager>();
            }
            return _current;
        }
    }
    private int _turnsLeft = 25;
    public int turnsLeft {
        get{ return _turnsLeft;}
    }
    private int _money = 15;
    public int money {
        get{ return _money;}
    }
    /// <summary>
    /// Sum of counted money changes since the last UpdateTexts, shown in brackets after the cash.
    /// </summary>
    private int money_change = 0;

    private float _shareValue = 1;
    public float shareValue {
        get {return _shareValue;}
    }
    /// <summary>
    /// Real share price change since the last UpdateTexts, after clamping, shown as an arrow and
    /// amount.
    /// </summary>
    private float share_change = 0;

    public UnityEngine.UI.Text txtCash;
    public UnityEngine.UI.Text txtShareValue;
    public UnityEngine.UI.Text txtTurnsLeft;

    /// <summary>
    /// Per-card totals since the last UpdateTexts, keyed by the card that caused them.
    /// </summary>
    private Dictionary<HexCard, int> hexMoneyChange;
    private Dictionary<HexCard, int> hexShareChange;

    protected class QueuedFloatingText {
        public HexCard card;
        public int income;
        public int growth;
    }
    private List<QueuedFloatingText> queuedFloatingText;
    public GameObject floatingTextPrefab;
    /// <summary>
    /// Countdown to the next spawn; it keeps its value while the queue is empty, so a new batch
    /// waits up to 0.1 seconds.
    /// </summary>
    private float floatingTextCooldown = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        hexMoneyChange = new Dictionary<HexCard, int>();
        hexShareChange = new Dictionary<HexCard, int>();
        queuedFloatingText = new List<QueuedFloatingText>();
        UpdateTexts();
    }

    // Update is called once per frame
    void Update()
    {
        if (queuedFloatingText.Count > 0) {
            floatingTextCooldown -= Time.deltaTime;
            if (floatingTextCooldown <= 0) {
                floatingTextCooldown = 0.1f;
                // Entries are taken from the end of the list sorted by ascending x+y, so the card
                // at (2,1) pops before the one at (0,0).
                QueuedFloatingText q = queuedFloatingText[queuedFloatingText.Count-1];
                queuedFloatingText.RemoveAt(queuedFloatingText.Count-1);
                // Spawns the text 0.4 units below the card's world position.
                GameObject f = Instantiate(floatingTextPrefab, CardManager.current.CoordToWorld(q.card.x, q.card.y) + new Vector2(0, -0.4f), Quaternion.identity);
                f.GetComponent<FloatingText>().income = q.income;
                f.GetComponent<FloatingText>().growth = q.growth;
            }
        }
    }

    public void UpdateTexts() {
        // With money 20 and a change of -5 this gives "Cash: $20m (<color=red>-5</color>)"; gains
        // get a "+", and a zero change adds nothing.
        txtCash.text = "Cash: $" + money + "m " + (money_change != 0 ? (money_change < 0 ? "(<color=red>" : "(<color=green>+") + money_change + "</color>)" : string.Empty);
        txtShareValue.text = "Share Price: $" + shareValue.ToString("0.##") + (share_change != 0 ? (share_change < 0 ? "<color=red>▼" + share_change.ToString("0.##") + "</color>" : "<color=green>▲" + share_change.ToString("0.##") + "</color>") : string.Empty);
        txtTurnsLeft.text = "Turns Left: " + turnsLeft;
        // Resetting here makes the next call show only changes made after this one.
        money_change = 0;
        share_change = 0;

        // Merges the keys of both dictionaries without duplicates, so a card that changed both
        // values gets a single entry holding both.
        List<HexCard> cards = new List<HexCard>();
        foreach (HexCard card in hexMoneyChange.Keys) {
            cards.Add(card);
        }
        foreach (HexCard card in hexShareChange.Keys) {
            if (!cards.Contains(card)) {
                cards.Add(card);
            }
        }
        foreach(HexCard card in cards) {
            QueuedFloatingText q = new QueuedFloatingText();
            q.card = card;
            q.income = hexMoneyChange.ContainsKey(card) ? hexMoneyChange[card] : 0;
            q.growth = hexShareChange.ContainsKey(card) ? hexShareChange[card] : 0;
            queuedFloatingText.Add(q);
        }
        // Sorts the whole queue, including entries still waiting from earlier calls.
        queuedFloatingText.Sort((a, b) => (a.card.x + a.card.y).CompareTo(b.card.x + b.card.y));

        hexMoneyChange.Clear();
        hexShareChange.Clear();
    }

    public void ChangeMoney(HexCard c, int amt, bool countsForChange = true) {
        _money += amt;
        // Uncounted changes or a null card still move the cash but add no displayed delta and no
        // floating text.
        if (countsForChange && c != null) {
            money_change += amt;
            if (hexMoneyChange.ContainsKey(c)) {
                hexMoneyChange[c] = hexMoneyChange[c] + amt;
            } else {
                hexMoneyChange[c] = amt;
            }
        }
    }

    public void ChangeShareValue(HexCard c, float amt) {
        float oldShareValue = _shareValue;
        _shareValue += amt;
        // The shown delta is the change after the clamp. For example, 0.5 - 1 shows ▼-0.49 and
        // the price becomes 0.01.
        _shareValue = Mathf.Max(_shareValue, 0.01f);
        share_change += _shareValue - oldShareValue;
        if (c != null) {
            if (hexShareChange.ContainsKey(c)) {
                // The per-card figure uses the raw amount cut to an int, so 0.5 is recorded as 0
                // and -1.7 as -1.
                hexShareChange[c] = hexShareChange[c] + (int)amt;
            } else {
                hexShareChange[c] = (int)amt;
            }
        }
    }

    public void ChangeTurnsLeft(HexCard c, int amt) {
        // No bounds are applied, and the label updates only on the next UpdateTexts.
        _turnsLeft += amt;
    }
}
