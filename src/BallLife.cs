using UnityEngine;
using System.Collections;

/// <summary>
/// Tracks lives, stars, deaths and the reset cycle, and decides whether an ad or gem offer replaces
/// a death.
/// </summary>
public class BallLife : MonoBehaviour
{
	public int				maxLife;				// Vite e stelle che la palla ha a disposizione
	public int				currentLife;		
	
	public Vector2			startPoint;				// Punto di partenza della palla
	private Transform		selfTransform;
	private ConnectionReceiver ballConnection;		// Script della palla
	private SoundEffectsBase soundEffects;			// Script che gestisce i suoni della palla
	
	/// <summary>
	/// Kept in PlayerPrefs across sessions. It counts every reset and drives the ad schedule in
	/// DeductLife.
	/// </summary>
	public int				deathAdsCounter;
	public int				numberOfDeaths;			// Numero di morti della palla con corrispondenti stelle
	public int				numberOfStarsPrevious;
	public int 				numberOfStarsCurrent;
	public int				maxStars;				// Numero massimo di stelle raccoglibili
	
	public bool				levelFinished;
	public bool				startingForce = true;	// Avvio dello spostamento della palla
	
	// Parametri per la gestione della morte della palla
	private float 			upperLimit;				// Velocità massima toccabile dalla palla
	private float			bottomLimit;			// Velocità minima toccabile dalla palla
	private Animator		animComponent;			// Animator component della palla per le animazioni della morte
	private bool 			isDead;					// Variabile di rinforzo dell'errore del contatto multiplo con i limiti del campo
	
	// Componenti per la gestione di menu e grafica
	private StatsBar 		statsBar;
	private MenuActivation	menuActivation;			// Script che gestisce il menu
	private LP_AdsManager	adManager;				// Script che gestisce gli SPS Ads
	private LP_Gems			gemManager;
	
	
	// Mappature delle id delle variali
	private int hpParamHash 	= Animator.StringToHash("HP");				
	private int dyingParamHash 	= Animator.StringToHash("Dying");			
	
	
	private void Awake()
	{
		// Ottenimento dal manager dei livelli dell'ultimo numero di morti
		if (!PlayerPrefs.HasKey("deathAdsCounter"))
		{
			PlayerPrefs.SetInt("deathAdsCounter", 0);
		}
		
		// The key was created at 0 just above, so the first run reads zero.
		deathAdsCounter = PlayerPrefs.GetInt("deathAdsCounter");
		
		if(GameObject.FindGameObjectWithTag("LevelStatisticsManager"))
		{	
			// If no statistics manager is in the scene, deaths and previous stars keep their
			// serialized values.
			numberOfDeaths = GameObject.FindGameObjectWithTag("LevelStatisticsManager").GetComponent<LevelStatisticsManager>().ReadStatisticField(LevelStatisticsManager.StatisticsMap.Deaths, Application.loadedLevel);
			numberOfStarsPrevious = GameObject.FindGameObjectWithTag("LevelStatisticsManager").GetComponent<LevelStatisticsManager>().ReadStatisticField(LevelStatisticsManager.StatisticsMap.Stars, Application.loadedLevel);
		}
		
	
		// Ottenimento componenti esterni della scena
		adManager		= GameObject.FindGameObjectWithTag("AdsManager").GetComponent<LP_AdsManager>();
		animComponent = GetComponent<Animator>();
		soundEffects = GetComponent<SoundEffectsBase>();
		
		// Campo per la gestione dei limiti di gioco della palla
		maxLife = StaticValues.maxLife;
		// There are 4 lives and 3 stars. After the first wall hit, stars equal remaining lives (3,
		// 2, 1), and the fourth hit ends the life.
		currentLife = maxLife;
		
		maxStars = StaticValues.maxStars;
		numberOfStarsCurrent = maxStars;
		
		selfTransform = transform;
		startPoint = GameObject.FindGameObjectWithTag("StartingPoint").transform.position;	
		ballConnection = gameObject.GetComponent<ConnectionReceiver>();
		
		// Vertical kill bounds come from scene markers. Horizontal bounds are fixed at ±24.5.
		upperLimit = GameObject.FindGameObjectWithTag("UpperLimit").transform.position.y;
		bottomLimit = GameObject.FindGameObjectWithTag("BottomLimit").transform.position.y;
		
		//Ottenimento script per gestire le animazioni delle stelle
		statsBar = GameObject.FindGameObjectWithTag("StatsBar").GetComponent<StatsBar>();
		statsBar.SetDeaths(numberOfDeaths);
		
		menuActivation	= GameObject.FindGameObjectWithTag("LevelManager").GetComponent<MenuActivation>();
		gemManager		= GameObject.FindGameObjectWithTag("GemManager").GetComponent<LP_Gems>();

		// Fa partire una wait per permettere tutte le impostazioni
		StartCoroutine(Wait(3.0f));
	}
	
	
	// Per gestire il reset della palla quando avviene un caduta nel vuoto oppure
	// il caso in cui la velocità della palla è troppo elevata dopo un campo magnetico
	private void Update()
	{
		// Leaving the field starts death once; isDead blocks repeats while the animation runs.
		if (selfTransform.position.x > StaticValues.rightBoundary || selfTransform.position.x < StaticValues.leftBoundary ||
		    selfTransform.position.y > upperLimit || selfTransform.position.y < bottomLimit)
		{
			if(!isDead)
			{
				DeathSequence();	
			}
		}
	}
	
	
	// Funzione per gestire le vite della palla ad ogni collisione dalla parete
	public void DeductLife()
	{
		currentLife--;
		// At zero lives, the ad counter picks the outcome. The 30 check comes first because every
		// multiple of 30 is also a multiple of 10. For example, 30 forces an ad and the ball
		// survives, 20 gives the incentive offer, and 0 matches neither.
		if (currentLife <= 0)
		{
			// Controllo delle versioni decadute dell'SPS
			if (deathAdsCounter % 30 == 0 && deathAdsCounter > 0)
			{
				// Se sono 30 continua la palla con uso della versione non skippabile
				deathAdsCounter = 0;
				// The counter resets only on this branch; on every other path ResetBall keeps
				// raising it.
				PlayerPrefs.SetInt("deathAdsCounter", deathAdsCounter);
				
				menuActivation.AvoidDeath();								
				adManager.ShowAd();
			}
			else if (deathAdsCounter % 10 == 0 && deathAdsCounter > 0)
			{
				// Uso di uno SPS incentivato (attraverso popUp Sì/No), se fallisce si prosegue con un ADS normale
				menuActivation.SwitchInsentiveButtons(false);
				adManager.ShowIncentive();
				// adFailed is read right after ShowIncentive, so a failure reported later is not
				// seen here.
				if(adManager.adFailed)
				{
					adManager.adFailed = false;
					menuActivation.SwitchInsentiveButtons(true);
					DeathSequence();
				}
			}
			else if (numberOfDeaths % 3 == 0 && numberOfDeaths > 0 && gemManager.gemsValue > 0)
			{
				// Offerta delle gemme come vita 1
				menuActivation.AvoidDeath();
			}
			else
			{
				// Non si verifica alcuna condizione speciale, si prosegue con un ADS regolare
				DeathSequence();
			}
		}
		else
		{
			// Altrimenti colpo alla parete
			numberOfStarsCurrent = currentLife;			
			// Here currentLife is at least 1, so stars step down together with lives.
			statsBar.SetStars(numberOfStarsCurrent);
			soundEffects.PlayClipDefault();
			animComponent.SetInteger(hpParamHash, currentLife);
		}
	}
	
	
	// Funzione che rende la pallina un tutt'uno con l'energia gemme 
	public void LifeExtension()
	{
		// This restores 3 lives, not maxLife, so an extended ball has one life fewer than a fresh
		// one.
		currentLife = 3;
		numberOfStarsCurrent = currentLife;
		statsBar.ResetStars();
		animComponent.SetInteger(hpParamHash, currentLife);
	}
	
	
	// Funzione di morte, in questo caso a noi interessa solo il caso irreversibile
	public void DeathSequence()
	{
		// Puts time back to normal speed in case it was changed before dying.
		Time.timeScale = 1;
		soundEffects.PlayClipAlternative();
		// Kinematic keeps physics from moving the ball during the death animation.
		transform.rigidbody2D.isKinematic = true;
		isDead = true;
		
		animComponent.SetInteger(hpParamHash, 0);
		animComponent.SetTrigger(dyingParamHash);
		
		// ResetBall runs 0.5 s later, after the death animation.
		StartCoroutine(DeathAnimationWait(0.5f));
	}
	
	
	// Reset della pallina e di tutto quanto quello che segue
	public void ResetBall()
	{
		Time.timeScale = 1;
		
		// Every reset counts toward the ad schedule, including the reset after a finished level.
		deathAdsCounter++;
		PlayerPrefs.SetInt("deathAdsCounter", deathAdsCounter);
		
		// A reset after finishing the level is not counted as a death, and the flag is cleared for
		// the next attempt.
		if (!levelFinished)
		{
			numberOfDeaths++;
			statsBar.SetDeaths(numberOfDeaths);
		}
		else
		{
			levelFinished = false;
		}
		
		// Disattivazione e riavvio dei benders rimasti in gioco in quel momento
		if (ballConnection.baseBender)
		{
			// The connection is cut before deactivation, so the release code still runs and
			// restores the ball's collider and gravity.
			ballConnection.baseBender.DestroyConnection();
			ballConnection.baseBender.DeactivateBender();
		}
		if (ballConnection.secondaryBender)
		{
			ballConnection.secondaryBender.DeactivateBender();
		}
		
		// Si reinizializzano tutte le caratteristiche della palla
		transform.rigidbody2D.isKinematic = true;
		transform.rigidbody2D.gravityScale = 1.0f;
		
		selfTransform.position = startPoint;
		
		currentLife = maxLife;
		animComponent.SetInteger(hpParamHash, currentLife);
		
		numberOfStarsCurrent = maxStars;
		statsBar.ResetStars();
		
		isDead = false;
		
		// Riavvio della registrazione Everyplay
		if (Everyplay.IsRecording() || Everyplay.IsPaused())
		{
			Everyplay.StopRecording();
			Everyplay.StartRecording();
		}
		
		// Attesa prima del rinizio del gioco
		StartCoroutine(Wait(1.0f));
	}
	
	
	// Fine livello
	public void LevelFinished()
	{
		levelFinished = true;
		// Keeps the best star count; a worse run never lowers it.
		if (numberOfStarsCurrent > numberOfStarsPrevious)
		{
			numberOfStarsPrevious = numberOfStarsCurrent;
		}
		
		// Rimozione benders dalla scena di gioco
		if (ballConnection.baseBender)
		{
			ballConnection.baseBender.DestroyConnection();
			ballConnection.baseBender.DeactivateBender();
		}
		if (ballConnection.secondaryBender)
		{
			ballConnection.secondaryBender.DeactivateBender();
		}
	}
	
	private IEnumerator DeathAnimationWait(float time)
	{
		yield return new WaitForSeconds(time);
		ResetBall();
	}
	
	private IEnumerator Wait(float time)
	{
		yield return new WaitForSeconds(time);
		// Once the delay ends, buttons and physics come back. The -750 push along up (so downward)
		// applies only when startingForce is set.
		menuActivation.SwitchInsentiveButtons(true);
		transform.rigidbody2D.isKinematic = false;
		if(startingForce)
		{
			transform.rigidbody2D.AddForce(Vector2.up * -750);
		}
	}
}
