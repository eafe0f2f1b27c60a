using UnityEngine;

/// <summary>
/// Drifts between clear, raining and stormy on a timer. Ambient light, skybox tint and rain volume
/// are moved toward the current state each frame.
/// </summary>
public class WeatherController : MonoBehaviour
{
	// for messages!
	public MessageBarController messageBar;
	
	// 3 weather states
	public enum enWeather
	{
		clearSky,
		raining,
		stormy
	};
	
	// the sounds we make
	public AudioSource audio_rain;
	public AudioSource audio_thunder;
	
	// skybox!
	public Material skyBoxMaterial;
	
	// ambient lighting per weather
	public Color ambient_clearSky;
	public Color ambient_raining;
	public Color ambient_stormy;
	public Color ambient_lightningFlash;
	
	// some prefabs to provide hilarious FEEL (gravy) when in use
	public GameObject prefab_rainLight;
	public GameObject prefab_rainHeavy;
	public GameObject prefab_lightning;
	
	// for building a throwback! darrrr!
	public ContextButton contextButtonLightning;
	
	// our current weatherType
	public enWeather _weather;
	
	// our current ambient lighting
	private Color _ambientColor;
	
	// our current rain!
	private GameObject _rain;
	
	// our rain feel/gravy timer
	private float _rainSpawnTimeOut = 0.0f;
	
	// time since our last weather change
	private float _timeSinceLastWeatherChange;
	
	// our weather change time
	public float changeWeatherSeconds = 15; 
	/// <summary>
	/// Per-frame threshold during a storm: at 0.99, about one frame in a hundred flashes.
	/// </summary>
	public float lightningChance = 0.99f;
	
	// because using && and || is childish
	void Start ()
	{
		// Only sets the target colour; Update lerps the ambient light there.
		if (_weather == enWeather.clearSky)
			_ambientColor = ambient_clearSky;
		if (_weather == enWeather.raining)
			_ambientColor = ambient_raining; 
		if (_weather == enWeather.stormy)
			_ambientColor = ambient_stormy;
	}
	
	// updae the ambient lighting...
	void Update ()
	{
		// lerp to our current weather carefully!
		RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, _ambientColor, 2.0f * Time.deltaTime);
		
		// update our skybox colour carefully!
		RenderSettings.skybox.SetColor("_Tint", RenderSettings.ambientLight);
		
		// thunderstorms!
		if (_weather == enWeather.stormy & Random.Range(0.0f, 1.0f) > lightningChance)
		{
			// Snaps to the flash colour; the lerp above fades it back over the next frames.
			RenderSettings.ambientLight = ambient_lightningFlash;
			
			// Thunder restarts only after the previous clip ends, so close flashes share one
			// sound.
			if (!audio_thunder.isPlaying)
				audio_thunder.Play();	
			
			// do a 1337% context msg
			contextButtonLightning.Activate();
		}
		
		// um lol
		if (_weather != enWeather.clearSky)
		{
			if (!audio_rain.isPlaying)
				audio_rain.Play();
			
			// louder rain for more stormy weather...
			audio_rain.volume = Mathf.Lerp(audio_rain.volume, _weather == enWeather.stormy ? 1.0f : 0.5f, Time.deltaTime);
		}
		else
		{
			// quieten down the rain
			audio_rain.volume = Mathf.Lerp(audio_rain.volume, 0.0f, Time.deltaTime);
			
			// switch off the rain
			if (audio_rain.volume <= 0.1f)
				audio_rain.Stop();
		}
		
		// create some rain! (either spawn or playback a (lod'd) particle)
		if (_weather == enWeather.stormy)
		{
			// increment the rain gravy timer!
			_rainSpawnTimeOut += Time.deltaTime;
			
			// we want a rain spawn!
			if (_rain == null || _rainSpawnTimeOut > 2.5f)
			{
				_rain = (GameObject) Instantiate(prefab_rainHeavy, transform.position, prefab_rainHeavy.transform.rotation);
				_rainSpawnTimeOut = 0.0f;
			}
		}
		if (_weather == enWeather.raining)
		{
			_rainSpawnTimeOut += Time.deltaTime;
			if (_rain == null || _rainSpawnTimeOut > 2.5f)
			{
				_rain = (GameObject) Instantiate(prefab_rainLight, transform.position, prefab_rainHeavy.transform.rotation);
				_rainSpawnTimeOut = 0.0f;
			}
		}
		
		// weather change?
		_timeSinceLastWeatherChange += Time.deltaTime;
		// Every changeWeatherSeconds: clear turns to rain at 50%. Rain turns to storm or clears
		// 50/50. A storm eases to rain at 50%. A storm never clears directly.
		if (_timeSinceLastWeatherChange >= changeWeatherSeconds)
		{
			// reset our timslider/counter
			_timeSinceLastWeatherChange = 0.0f;
			
			// turn on the rain?! MWHAHAHA
			if (_weather == enWeather.clearSky)
			{
				// NO SORRY NO FREEBIE...
				if (UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f)
				{
					_weather = enWeather.raining;
					_ambientColor = ambient_raining;
					
					// MESSAGE!!
					messageBar.addMessage("It has started raining.");
				}
			}
			else
				// just started the rain?!
				if (_weather == enWeather.raining)
			{
				if (UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f)
				{
					_weather = enWeather.stormy;
					_ambientColor = ambient_stormy;
					
					// MESSAGE!!
					messageBar.addMessage("A storm is closing in!");
				}
				else
				{
					_weather = enWeather.clearSky;
					_ambientColor = ambient_clearSky;
					
					// MESSAGE!!
					messageBar.addMessage("The weather has cleared up.");
				}
			}
			else
			{
				// stormy?..
				if (_weather == enWeather.stormy)
				{
					// try clear up skies?
					if (UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f)
					{
						_weather = enWeather.raining;
						_ambientColor = ambient_raining;
						
						// MESSAGE!!
						messageBar.addMessage("The storm has passed.");
					}
				}
			}
		}
	}
}
