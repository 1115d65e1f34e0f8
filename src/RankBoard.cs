/*
 * Displays a leaderboard of rival players around the local player, loaded from the Leaderboard
 * cache or from a server request. show checks the account and shows a spinner, then hands the JSON
 * to parseRank. parseRank fills personList with top rivals, the player and bottom rivals, sorts
 * them by rank and writes them into a fixed pool of list items. The progress, error and list
 * panels replace each other, because each show method hides the other two.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using JSON;
using I2.Loc;

public class RankBoard : MonoBehaviour
{
  public RankListItem userTemplete;
  public GameObject userListParent;
  public GridLayoutGroup gridList;

  public GameObject progress;
  public GameObject error;
  public TextMeshProUGUI errorText;
  public TextMeshProUGUI retryText;

  public class Person
  {
    public int rank;
    public string name;
    public int score;
    public bool isMe;

    public Person(int rank, int score, string name, bool isMe = false)
    {
      this.rank = rank;
      this.name = name;
      this.score = score;
      this.isMe = isMe;
    }
  }

  private List<RankListItem> userList = new List<RankListItem>();
  private List<Person> personList = new List<Person>();
  private int myPosition = 0;

  //ユーザー一覧作製
  private void createUserList()
  {
    // The pool is built once; later loads only rewrite the existing items.
    if (userList.Count > 0)
  		return;

    Transform parent = userListParent.transform.GetChild(0);

    // The pool has 51 rows, and showUserList stops at the pool size, so any persons past index 50
    // are not displayed.
    for (int i = 0; i < 51; i++)
  	{
      userList.Add(ObjectPool.Clone(userTemplete.gameObject, parent, false).GetComponent<RankListItem>());
  	}
  }

  public void retry()
  {
    show(false);
  }

  public void show(bool usingCache = true)
  {
    gameObject.SetActive(true);

	if (string.IsNullOrEmpty(Leaderboard.ID))
	{
      // Without an account ID no request is made and the spinner is not shown.
      showError(ScriptLocalization.Get("ErrorAccount"));
      return;
    }

    // 通信中表示
    showProgress();

    if (Leaderboard.HasCache(Leaderboard.APP, Leaderboard.Type.Total) && usingCache)
    {
      // キャッシュから読み込み
      parseRank(Leaderboard.GetCache(Leaderboard.APP, Leaderboard.Type.Total));
    }
    else
    {
      // Sends the best score, cast to int, and receives the leaderboard string in parseRank.
      Leaderboard.setgetBest(Leaderboard.APP, Leaderboard.ID, (int)GameManager.BestScore, parseRank);
    }
  }

  public void hide()
  {
    gameObject.SetActive(false);
  }

  private void parseRank(string jsonString)
  {
    // ユーザー一覧が無かったら作製
    createUserList();

    // Cleared first so that an error return leaves no persons from an earlier load.
    personList.Clear();

    // パースが失敗した場合普通にエラーを返す
    JSONObject obj;
    if((obj = JSONObject.Parse(jsonString)) == null)
    {
      // エラーを表示
      showError(ScriptLocalization.Get("ErrorServer"));
      return;
    }

   // A non-zero status shows the generic error text with the number appended after a space.
   int status = (int)obj.GetNumber("status");
    // ステータスで0以外はエラーのためエラー文を表示
    if (status != 0)
    {
      // エラーを表示
      showError(ScriptLocalization.Get("Error"), status.ToString());
      return;
    }

    // A response without "me" gets its own message instead of a board without the player.
    if (!obj.ContainsKey("me"))
    {
  		showError(ScriptLocalization.Get("ErrorUnregiRank"));
  		return;
    }

    // 自分の情報を取得
    JSONObject me = obj.GetObject("me");

    int length = 0;
    //トップランクのユーザーを入れる
    JSONArray topRivals = obj.GetArray("toprivals");
    if (topRivals != null)
    {
      for (int i = 0; i < topRivals.Length; i++)
  	  {
        // Each element is serialized and parsed again to get a JSONObject for field access.
        JSONObject person = JSONObject.Parse(topRivals[i].ToString());
        personList.Add(new Person((int)person.GetNumber("rank"), (int)person.GetNumber("score"), person.GetString("nick")));
        length++;
      }
    }

    // 自分の配列位置
    myPosition = length;

    // 自分を入れる
    personList.Add(new Person((int)me.GetNumber("rank"), (int)me.GetNumber("score"), me.GetString("nick"), true));
    // myPosition is the player's index before sorting; with three top rivals it is 3.
    length++;

    // ボトムランクのユーザーを入れる
    JSONArray bottomRivals = obj.GetArray("bottomrivals");
    if (bottomRivals != null)
    {
      for (int i = 0; i < bottomRivals.Length; i++)
      {
        JSONObject person = JSONObject.Parse(bottomRivals[i].ToString());
        personList.Add(new Person((int)person.GetNumber("rank"), (int)person.GetNumber("score"), person.GetString("nick")));
        length++;
      }
    }

    // 表示しないランクの情報をリセットする
    for (int i = length; i < userList.Count; i++)
    {
      // Blanks pool rows past the new count; for example, with 10 persons, rows 10 to 50.
      userList[i].clear();
    }

    // ランクでソート
    personList.Sort(compare);

    // ランクボードを表示する
    showUserList();
	}

	/// <summary>
	/// Orders by ascending rank. List.Sort is not stable, so persons with equal ranks may swap
	/// places.
	/// </summary>
	public int compare(Person x, Person y)
	{
  		if (x.rank > y.rank) return 1;
		if (x.rank < y.rank) return -1;
		return 0;
	}

  public void showUserList()
  {
    userListParent.SetActive(true);
    hideProgress();
    hideError();

    int length = 0;

    // ユーザーを表示する
    for (int i = 0; i < userList.Count; i++)
	  {
      if (i < personList.Count && personList[i] != null)
	    {
        userList[i].set(personList[i].rank, personList[i].score, personList[i].name, personList[i].isMe);
        length++;
  	  }
  	  else
  	  {
        userList[i].clear();
	    }
    }

    //自分のランクで表示位置を調整する
    int offset = length - 4;
    RectTransform rect = gridList.GetComponent<RectTransform>();
    // With four or fewer rows, the grid keeps whatever size and position an earlier larger load
    // set.
    if (offset > 0)
    {
        // Height grows by one cell plus spacing per row beyond four; for example, 10 rows with
        // cell 100 and spacing 10 give 6 * 110 = 660.
        rect.sizeDelta = new Vector2(0, offset * (gridList.cellSize.y + gridList.spacing.y));
        // Shifts the grid by (myPosition - 2) steps using the pre-sort index; myPosition 5 with
        // step 110 gives 330.
        rect.anchoredPosition = new Vector2(0, (myPosition - 2) * (gridList.cellSize.y + gridList.spacing.y));
    }
  }

  public void hideUserList()
  {
    userListParent.SetActive(false);
  }

  public void showProgress()
  {
    progress.SetActive(true);
    hideUserList();
    hideError();
  }

  public void hideProgress()
  {
    progress.SetActive(false);
  }

  public void showError(string errorMsg, string arg = null)
  {
    error.SetActive(true);
    hideUserList();
    hideProgress();
    // The retry label is set again on every error.
    errorText.text = arg == null ? errorMsg : errorMsg + " " + arg;
    retryText.text = ScriptLocalization.Get("ErrorRetry");
  }

  public void hideError()
  {
    error.SetActive(false);
  }
}
