/*
 * One leaderboard row that shows rank, name and score, with a border color marking the local
 * player. RankBoard fills rows with set and blanks them with clear. The rank field follows the
 * shown rank and returns to its initial value on clear.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

public class RankListItem : MonoBehaviour
{
	public Image border;
	public TextMeshProUGUI rankText;
  	public TextMeshProUGUI nameText;
  	public TextMeshProUGUI scoreText;
	private bool _isMe = false;

	//----------
	// Getter, Setter
	//----------
	public bool IsEmpty
	{
		// A row counts as empty only when all three texts are null or empty.
		get { return string.IsNullOrEmpty(nameText.text) && string.IsNullOrEmpty(rankText.text) && string.IsNullOrEmpty(scoreText.text); }
	}

	public bool IsMe
	{
		set {
			_isMe = value;
			if (value)
			{
				// The two border colors differ only in the red channel.
				border.color = new Color(0.88235295f, 0.39215687f, 0.39215687f);
  			}
			else
			{
				border.color = new Color(0.39215687f, 0.39215687f, 0.39215687f);
  			}
		}

    get
    {
      return _isMe;
    }
	}

	public int rank = 999999999;

	void Start ()
  {
    transform.localScale = Vector3.one;
  }

	void Update ()
  {

  }

  public void set(int rank, int score, string name, bool isMe = false)
  {
    IsMe = isMe;
    rankText.text = rank.ToString();
    scoreText.text = score.ToString();
    // For the local player, the localized "You" label replaces the given name.
    nameText.text = isMe ? ScriptLocalization.Get("You") : name;
    this.rank = rank;
  }

  public void clear()
  {
    nameText.text = string.Empty;
    rankText.text = string.Empty;
    scoreText.text = string.Empty;
    rank = 999999999;
  }
}
