/*
 * Keeps the current GameStatus on the scene singleton and broadcasts OnChangeGameStatus with the
 * new value whenever ChangeStatus sets a different one.
 */
using Assets.Scripts.EventCenterController;
using UnityEngine;

public class GameManager : Singleton<GameManager>
{

	public GameStatus gameStatus
    {
        get; private set;
    }
    private void Awake()
    {
        Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        ChangeStatus(GameStatus.None);
    }


    public void ChangeStatus(GameStatus _gameStatus)
    {
        // Setting the same status again is ignored, so listeners see only real changes.
        if (gameStatus == _gameStatus)
            return;
        gameStatus = _gameStatus;
        MEventCenter.Broadcast<GameStatus>(MEventType.OnChangeGameStatus, gameStatus);
    }

}
