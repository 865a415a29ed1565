/*
 * Plays the game's sound effects and music through a set of AudioSources assigned in the
 * Inspector, and keeps two on/off switches in step with SaveManager's saved flags. Start publishes
 * the component as the static Instance and reads the saved flags. ChangeAudioState and
 * ChangeMusicState flip a flag, stop the sources that flag governs and save. Each Play method
 * checks its clip and audioEnabled before assigning and playing. Bing, bong, explosion and
 * sucked-in sounds rotate across three sources each, so up to three copies can overlap before the
 * oldest is cut off.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioClip menuClickClip;
    public bool audioEnabled;
    public AudioSource musicPlayer;
    public AudioSource buttonPlayer;
    public AudioSource FailPlayer;
    public AudioSource GameMusicPlayer;
    public AudioSource BingPlayer1;
    public AudioSource BingPlayer2;
    public AudioSource BingPlayer3;
    public AudioSource BongPlayer1;
    public AudioSource BongPlayer2;
    public AudioSource BongPlayer3;
    public AudioSource ShrinkPopPlayer;
    public AudioSource ExpandContractPlayer;
    public AudioSource EnemyExplodePlayer01;
    public AudioSource EnemyExplodePlayer02;
    public AudioSource EnemyExplodePlayer03;
    public AudioSource WhooshPlayer;
    public AudioSource SuckedInPlayer01;
    public AudioSource SuckedInPlayer02;
    public AudioSource SuckedInPlayer03;
    public AudioSource ReversePlayer;
    public AudioClip fail;
    public AudioClip music1;
    public AudioClip bing;
    public AudioClip bong;
    public AudioClip shrinkPop;
    public AudioClip expand;
    public AudioClip contract;
    public AudioClip[] enemyExplode;
    public AudioClip whoosh;
    public AudioClip suckedIn;
    public AudioClip reverse;

    public bool musicEnabled;
    /// <summary>
    /// Assigned in Start, not Awake, so Instance stays null for any caller that runs before this
    /// component's first Start; with several AudioManagers the last one to start wins.
    /// </summary>
    static AudioManager instance;

    /// <summary>
    /// Index of the next Bing source. It only ever holds 0, 1 or 2, so the exact float comparisons
    /// in PlayBing always match one branch; bongPlay works the same way for PlayBong.
    /// </summary>
    float bingPlay;
    float bongPlay;
    public static AudioManager Instance { get { return instance; } }

    /// <summary>
    /// Despite the name, this steps through 0, 1 and 2 in order rather than randomly; only the clip
    /// index below is random.
    /// </summary>
    float enemyExplodeRandPlayer;
    int enemyExplodeRandSound;
    float suckedInRandPlayer;
    float suckedInRandPitch;

    /// <summary>
    /// Used only by PlayMenuClick, which overwrites the initial 1.0 before its first use.
    /// </summary>
    float randPitch = 1.0f;


    // Use this for initialization
    void Start()
    {
        instance = this;

        // SaveManager stores both switches as ints: 1 means on, and any other value means off.
        if (SaveManager.audioEnabled == 1)
        {
            audioEnabled = true;
        }
        else
        {
            audioEnabled = false;
        }

        if (SaveManager.musicEnabled == 1)
        {
            musicEnabled = true;

            // Music starts here only when the saved flag is on and a music source is assigned;
            // switching music on later through ChangeMusicState does not start it.
            if (musicPlayer)
            {
                musicPlayer.Play();
            }
        }
        else
        {
            musicEnabled = false;
        }
    }

    public void ChangeAudioState()
    {
        // Switching sound off stops every effect source so nothing keeps ringing, but leaves
        // musicPlayer and GameMusicPlayer alone, since those belong to ChangeMusicState.
        if (audioEnabled == true)
        {
            audioEnabled = false;
            SaveManager.audioEnabled = 0;
            if (buttonPlayer)
            {
                buttonPlayer.Stop();
            }

            if (FailPlayer)
            {
                FailPlayer.Stop();
            }

            if (BingPlayer1)
            {
                BingPlayer1.Stop();
            }

            if (BongPlayer1)
            {
                BongPlayer1.Stop();
            }

            if (BingPlayer2)
            {
                BingPlayer2.Stop();
            }

            if (BongPlayer2)
            {
                BongPlayer2.Stop();
            }

            if (BingPlayer3)
            {
                BingPlayer3.Stop();
            }

            if (BongPlayer3)
            {
                BongPlayer3.Stop();
            }

            if (ShrinkPopPlayer)
            {
                ShrinkPopPlayer.Stop();
            }

            if (ExpandContractPlayer)
            {
                ExpandContractPlayer.Stop();
            }

            if (EnemyExplodePlayer01)
            {
                EnemyExplodePlayer01.Stop();
            }

            if (EnemyExplodePlayer02)
            {
                EnemyExplodePlayer02.Stop();
            }

            if (EnemyExplodePlayer03)
            {
                EnemyExplodePlayer03.Stop();
            }

            if (WhooshPlayer)
            {
                WhooshPlayer.Stop();
            }

            if (ReversePlayer)
            {
                ReversePlayer.Stop();
            }

            if (SuckedInPlayer01)
            {
                SuckedInPlayer01.Stop();
            }

            if (SuckedInPlayer02)
            {
                SuckedInPlayer02.Stop();
            }

            if (SuckedInPlayer03)
            {
                SuckedInPlayer03.Stop();
            }
        }
        else
        {
            // Switching sound back on restarts nothing; effects resume with the next Play call.
            audioEnabled = true;
            SaveManager.audioEnabled = 1;
        }
        // The flag is persisted on every toggle, in both directions.
        SaveManager.SaveData();
    }

    /// <summary>
    /// Mirrors ChangeAudioState for the two music sources. Switching music back on starts no
    /// playback here; GameMusicPlayer plays again when CycleMusic1 next runs.
    /// </summary>
    public void ChangeMusicState()
    {
        if (musicEnabled == true)
        {
            musicEnabled = false;
            SaveManager.musicEnabled = 0;

            if (musicPlayer)
            {
                musicPlayer.Stop();
            }
            if (GameMusicPlayer)
            {
                GameMusicPlayer.Stop();
            }
        }
        else
        {
            musicEnabled = true;
            SaveManager.musicEnabled = 1;
        }
        SaveManager.SaveData();
    }

    public void PlayMenuClick()
    {
        // The float overload of Random.Range picks a pitch between 1.35 and 1.45 on each click, so
        // repeated clicks sound slightly different.
        randPitch = Random.Range(1.35f, 1.45f);

        // buttonPlayer itself is not checked, so it must be assigned whenever menuClickClip is.
        if (menuClickClip && audioEnabled)
        {

            buttonPlayer.clip = menuClickClip;
            buttonPlayer.pitch = randPitch;
            buttonPlayer.Play();
        }
    }

    public void PlayFail()
    {
        if (fail && audioEnabled)
        {
            FailPlayer.clip = fail;
            FailPlayer.Play();
        }
    }

    public void PlayWhoosh()
    {
        if (whoosh && audioEnabled)
        {
            WhooshPlayer.clip = whoosh;
            WhooshPlayer.Play();
        }
    }

    public void PlayBing()
    {
        // The shared pitch from PlayerActualScript is applied to all three sources, so a source
        // still sounding from an earlier call changes pitch too.
        BingPlayer1.pitch = PlayerActualScript.BingPlayerPitch;
        BingPlayer2.pitch = PlayerActualScript.BingPlayerPitch;
        BingPlayer3.pitch = PlayerActualScript.BingPlayerPitch;

        // Round-robin: calls 1, 2 and 3 use BingPlayer1, 2 and 3, and call 4 stops BingPlayer1 and
        // restarts it. The index advances even when audio is off or bing is unassigned.
        if (bingPlay == 0.0f)
        {
            if (bing && audioEnabled)
            {
                BingPlayer1.Stop();
                BingPlayer1.clip = bing;
                BingPlayer1.Play();
            }
            bingPlay = 1.0f;
        }
        else if (bingPlay == 1.0f)
        {
            if (bing && audioEnabled)
            {
                BingPlayer2.Stop();
                BingPlayer2.clip = bing;
                BingPlayer2.Play();
            }
            bingPlay = 2.0f;
        }
        else if (bingPlay == 2.0f)
        {
            if (bing && audioEnabled)
            {
                BingPlayer3.Stop();
                BingPlayer3.clip = bing;
                BingPlayer3.Play();
            }
            bingPlay = 0.0f;
        }
    }

    public void PlayBong()
    {
        BongPlayer1.pitch = PlayerActualScript.BongPlayerPitch;
        BongPlayer2.pitch = PlayerActualScript.BongPlayerPitch;
        BongPlayer3.pitch = PlayerActualScript.BongPlayerPitch;

        // Same three-source rotation as PlayBing, with its own counter and the pitch from
        // PlayerActualScript.BongPlayerPitch.
        if (bongPlay == 0.0f)
        {
            if (bong && audioEnabled)
            {
                BongPlayer1.Stop();
                BongPlayer1.clip = bong;
                BongPlayer1.Play();
            }
            bongPlay = 1.0f;
        }
        else if (bongPlay == 1.0f)
        {
            if (bong && audioEnabled)
            {
                BongPlayer2.Stop();
                BongPlayer2.clip = bong;
                BongPlayer2.Play();
            }
            bongPlay = 2.0f;
        }
        else if (bongPlay == 2.0f)
        {
            if (bong && audioEnabled)
            {
                BongPlayer3.Stop();
                BongPlayer3.clip = bong;
                BongPlayer3.Play();
            }
            bongPlay = 0.0f;
        }
    }

    public void PlayEnemyExplode()
    {
        // The int overload of Random.Range excludes its upper bound, so this yields 0, 1 or 2, and
        // enemyExplode must hold at least three clips.
        enemyExplodeRandSound = Random.Range(0, 3);
        // Source rotation as in PlayBing. The clip choice and the source choice are independent,
        // so the same clip can play on two sources at once.
        if (enemyExplodeRandPlayer == 0.0f)
        {
            if (enemyExplode[enemyExplodeRandSound] && audioEnabled)
            {
                EnemyExplodePlayer01.Stop();
                EnemyExplodePlayer01.clip = enemyExplode[enemyExplodeRandSound];
                EnemyExplodePlayer01.Play();
            }
            enemyExplodeRandPlayer = 1;
        }
        else if (enemyExplodeRandPlayer == 1.0f)
        {
            if (enemyExplode[enemyExplodeRandSound] && audioEnabled)
            {
                EnemyExplodePlayer02.Stop();
                EnemyExplodePlayer02.clip = enemyExplode[enemyExplodeRandSound];
                EnemyExplodePlayer02.Play();
            }
            enemyExplodeRandPlayer = 2;
        }
        else if (enemyExplodeRandPlayer == 2.0f)
        {
            if (enemyExplode[enemyExplodeRandSound] && audioEnabled)
            {
                EnemyExplodePlayer03.Stop();
                EnemyExplodePlayer03.clip = enemyExplode[enemyExplodeRandSound];
                EnemyExplodePlayer03.Play();
            }
            enemyExplodeRandPlayer = 0;
        }
    }

    public void PlayReverse()
    {
        if (reverse && audioEnabled)
        {
            ReversePlayer.Stop();
            ReversePlayer.clip = reverse;
            ReversePlayer.Play();
        }
    }

    public void PlaySuckedIn()
    {
        // A new pitch between 0.9 and 1.3 is picked on each call.
        suckedInRandPitch = Random.Range(0.9f, 1.3f);

        if (suckedInRandPlayer == 0.0f)
        {
            if (suckedIn && audioEnabled)
            {
                SuckedInPlayer01.pitch = suckedInRandPitch;
                SuckedInPlayer01.Stop();
                SuckedInPlayer01.clip = suckedIn;
                SuckedInPlayer01.Play();

                // Unlike the bing and bong rotation, the index moves on only when the sound
                // actually plays, so while audio is off the next call still targets the same
                // source.
                suckedInRandPlayer = 1.0f;
            }
        }
        else if (suckedInRandPlayer == 1.0f)
        {
            if (suckedIn && audioEnabled)
            {
                SuckedInPlayer02.pitch = suckedInRandPitch;
                SuckedInPlayer02.Stop();
                SuckedInPlayer02.clip = suckedIn;
                SuckedInPlayer02.Play();

                suckedInRandPlayer = 2.0f;
            }
        }
        else if (suckedInRandPlayer == 2.0f)
        {
            if (suckedIn && audioEnabled)
            {
                SuckedInPlayer03.pitch = suckedInRandPitch;
                SuckedInPlayer03.Stop();
                SuckedInPlayer03.clip = suckedIn;
                SuckedInPlayer03.Play();

                suckedInRandPlayer = 0.0f;
            }
        }
    }

    public void PlayShrinkPop()
    {
        if (shrinkPop && audioEnabled)
        {
            ShrinkPopPlayer.Stop();
            ShrinkPopPlayer.clip = shrinkPop;
            ShrinkPopPlayer.Play();
        }
    }

    public void PlayExpand()
    {
        if (expand && audioEnabled)
        {
            // Expand and contract share ExpandContractPlayer, so starting either one cuts off the
            // other.
            ExpandContractPlayer.Stop();
            ExpandContractPlayer.clip = expand;
            ExpandContractPlayer.Play();
        }
    }

    public void PlayContract()
    {
        if (contract && audioEnabled)
        {
            ExpandContractPlayer.Stop();
            ExpandContractPlayer.clip = contract;
            ExpandContractPlayer.Play();
        }
    }

    public void CycleMusic1()
    {
        // Silent while sound or music is switched off, like the effects and the round's music.
        if (audioEnabled && musicEnabled)
        {
            // Assigns music1 every time and restarts it from the beginning, even if it was already
            // playing.
            GameMusicPlayer.clip = music1;
            GameMusicPlayer.Play();
        }
    }

    // Update is called once per frame
    public void Update()
    {

    }
}
