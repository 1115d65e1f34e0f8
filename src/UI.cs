/*
 * A singleton that gives static access to the scene panels, popup, rank board and item panel
 * through the instance stored in Awake. Escape closes the rank board or shows the close ad on the
 * main scene, and pauses and returns to main from the game or game-over scenes. ExitGame only sets
 * a flag, and the next Update quits the application.
 */
using UnityEngine;

public class UI : MonoBehaviour
{
  public enum Scene
  {
    Main,
    Game,
    GameOver
  }

  public BaseScene[] scenes;
  public PopupMessage popupMessage;
  public RankBoard rankBoard;
  public ItemParent items;

  private int ssCount = 0;
  private bool quitGameForCloseAD = false;
  private static UI self;

  void Awake()
  {
    // Static members go through this instance, so they work only after Awake has run.
    self = this;
  }

  void Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      switch(CurrentScene)
      {
        case Scene.Main:

          if(rankBoard.gameObject.activeInHierarchy)
          {
            rankBoard.hide();
          }
          else
          {
            ADManager.ShowCloseAD();
          }
          break;

        case Scene.Game:
          GameManager.Pause = true;
          // The current scene is hidden immediately rather than animated.
          HideScene(CurrentScene, true);
          ShowScene(Scene.Main);
          HideItems();
          GameLayout.Reset();
          break;

        case Scene.GameOver:
          GameManager.Pause = true;
          HideScene(CurrentScene, true);
          ShowScene(Scene.Main);
          break;

        default:
          break;
      }
    }

    if(quitGameForCloseAD)
    {
      quitGameForCloseAD = false;
      Application.Quit();
    }
  }

  public static void ShowPopupMessage(string textKey)
  {
    self.popupMessage.show(textKey);
  }

  public static void ShowRank()
  {
    self.rankBoard.show();
  }

  public static void ShowItems()
  {
    self.items.show();
  }

  public static void HideItems()
  {
    self.items.gameObject.SetActive(false);
  }

  //シーンの表示
  public static void ShowScene(Scene scene, bool immediatley = false)
  {
    self.showScene(scene, immediatley);
  }

  //シーンの非表示
  public static void HideScene(Scene scene, bool immediatley = false)
  {
    self.hideScene(scene, immediatley);
  }

  void showScene(Scene scene, bool immediatley = false)
  {
    getScene(scene).show(immediatley);
  }

  void hideScene(Scene scene, bool immediatley = false)
  {
    getScene(scene).hide(immediatley);
  }

  /// <summary>
  /// Returns the first panel whose scene matches, or null if none does.
  /// </summary>
  BaseScene getScene(Scene scene)
  {
    for (int i = 0; i < scenes.Length; i++)
    {
      if (scenes[i].scene == scene)
      {
        return scenes[i];
      }
    }

    return null;
  }

  public static Scene CurrentScene
  {
    get
    {
      // The current scene is the first panel, in array order, that is active in the hierarchy; if
      // none is active, Main is reported.
      for (int i = 0; i < self.scenes.Length; i ++)
      {
        if (self.scenes[i].gameObject.activeInHierarchy)
        {
          return self.scenes[i].scene;
        }
      }

      return Scene.Main;
    }
  }

  public static void ExitGame()
  {
    self.quitGameForCloseAD = true;
  }
}
