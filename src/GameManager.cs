/*
 * Runs a timed round with score and game-over UI. Start hides the game-over text and buttons, and
 * FixedUpdate counts gameTime down and totalTimeElapsed up. Once gameTime reaches zero,
 * FixedUpdate calls gameOver, which freezes time and shows the buttons. Other scripts call
 * AddScore and AdjustTime, and a negative time change briefly halves world speed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public float totalTimeElapsed = 0.0f;

    public int playerScore = 0;

    public float gameTime = 20.0f;

    [Header("GAME UI")]
    public Text timeRemaining;
    public Text gameOverText;

    public Button PlayAgain;
    public Text PlayAgainText;
    public Text distanceTravelled;
    public Button QuitGame;
    public Text QuitText;
    public Text pointsScored;


    // Start is called before the first frame update
    void Start()
    {
        gameOverText.enabled = false;
        PlayAgain.enabled = false;
        PlayAgain.image.enabled = false;
        PlayAgainText.enabled = false;
        QuitGame.enabled = false;
        QuitGame.image.enabled = false;
        QuitText.enabled = false;

        timeRemaining.text = gameTime.ToString();
        // Time.timeScale is global and gameOver leaves it at 0, so without this a reloaded scene
        // would stay frozen.
        Time.timeScale = 1;
        totalTimeElapsed = 0;
    }

    void FixedUpdate()
    {
        //If the game time is up, the game over state is set
        if(gameTime <= 0){
            gameOver();
            distanceTravelled.text = string.Format("{0:#0.00} meters", totalTimeElapsed);
            return;
        }

        //Reduce the game time by 1 every second
        totalTimeElapsed += Time.deltaTime;
        gameTime -= Time.deltaTime;
        // Time.deltaTime here is the scaled fixed step, so the clock slows during SlowWorldDown;
        // 19.7 seconds left shows as "19".
        timeRemaining.text = Mathf.Floor(gameTime).ToString();
        distanceTravelled.text = string.Format("{0:#0.00} meters", totalTimeElapsed);
        
    }

    public void AddScore(int points){
        playerScore += points;
        pointsScored.text = playerScore.ToString();
    }

    public void AdjustTime(float amount){
        gameTime += amount;
        if(amount<0){
            SlowWorldDown();
        }
    }

    public void SlowWorldDown(){
        // Cancels every pending Invoke on this component, so a second hit restarts the slow window
        // instead of letting an earlier SpeedWorldUp end it early.
        CancelInvoke();
        Time.timeScale = 0.5f;
        // Invoke counts scaled time, so at 0.5 full speed returns after about two real seconds.
        Invoke("SpeedWorldUp", 1);
        
    }

    private void SpeedWorldUp() {
        Time.timeScale = 1f;
    }

    public void ExitGame(){
        Application.Quit();
        Debug.Log("Game is exiting");
    }

    public void RestartGame(){
        SceneManager.LoadScene("GameLoad");
    }

    public void resetScore(){
        playerScore = 0;
        
        
    }
    public void gameOver(){
        Time.timeScale = 0;
        gameOverText.enabled = true;
        distanceTravelled.text = string.Format("{0:#0.00} meters", totalTimeElapsed);
        timeRemaining.text = "0";
        distanceTravelled.text = "0";
        PlayAgain.enabled = true;
        PlayAgain.image.enabled = true;
        PlayAgainText.enabled = true;
        QuitGame.enabled = true;
        QuitGame.image.enabled = true;
        QuitText.enabled = true;
        
    }
}
