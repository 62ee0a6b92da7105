/*
 * Sizes quality settings to the device and drives the game loop from Unity. On Awake it picks
 * texture, particle and layout tiers from memory, physical screen size and aspect ratio. It then
 * initialises audio, the camera, the RGame instance and the render layers, in an order where later
 * steps use earlier results. Each frame, Update advances the game and LateUpdate has it draw, then
 * pushes every render layer to its mesh. Quitting or pausing saves game state to the device.
 */
using Ralvelia;
using UnityEngine;

public class UnityManager : MonoBehaviour
{
	
	private RGame game;
	
	private int num_render_layers = 0;
	
	// Render Layers
	public GameObject[] render_layer;
	public UnityRenderLayer[] render_layer_script;
	
	// Textures
	public Texture low_texture;
	public Texture med_texture;
	public Texture hi_texture;

	// Audio
	public GameObject audio_layer;
	public UnityAudioLayer audio_layer_script;

	// Camera
	public Camera overlay_camera;
	
	public GameObject main_camera;
	public UnityCamera camera_script;

	public UnityEngine.BoxCollider box;
	public bool mac;

	public float ratio;
	
	// IPAD OR IPHONE?
	public static bool ipad = false;
	public static bool tablet = false;
	public static bool iphone5 = false;
	
	public static int itexture = 0;
	public static int itexture_ui = 0;
	public static int iparticles = 1;
	
	public static bool particle_trails = false;
	
	public int ipowerful = 0;
	
	public static int TEXTURE_MAX = 2;
	public static int TEXTURE_MIN = 0;
	
	public static int TEXTURE_MAX_UI = 2;
	private void Awake()
	{
		StartGame();	
	}
	
	private float reflection_slide = 0.0f;
	
	private void StartGame()
	{
		Debug.Log("Game Start");
		
		Application.targetFrameRate = 60;
		
		int MEMORY = SystemInfo.systemMemorySize;
		
		// The DPI is floored at 128, which also covers a Screen.dpi of 0.
		float DPIS = Mathf.Max(128f /*Androids*/, Screen.dpi);
		float WI = Screen.width;
		float HI = Screen.height;
		
		float WINCH = WI / DPIS;
		float HINCH = HI / DPIS;
		
		Debug.Log("MEMORY: " + MEMORY + " WI / HI - DPI: " + WINCH + " / " + HINCH + " - " + DPIS);
		
		// Example: 1280 pixels wide at 160 dpi is 8 inches, so the device counts as a tablet.
		if (WINCH > 5f)
		{
			tablet = true;
		}
		else
		{
			tablet = false;
		}
		
		ratio = WI / HI;
		
		// Memory in megabytes picks the tier: 2048 gives 3, 1024 gives 2, 512 gives 1 and 256
		// gives 0. In the editor the tier is then forced to 2.
		if (MEMORY > 1100)
		{
			ipowerful = 3;	
		}
		else if (MEMORY > 600)
		{
			ipowerful = 2;	
		}
		else if (MEMORY > 300)
		{
			ipowerful = 1;	
		}
		else
		{
			ipowerful = 0;
		}
		
		if(Application.isEditor)
			ipowerful = 2;
		
		// Each tier sets the default game and UI texture levels (0 low, 1 medium, 2 high, as
		// SetTextureURL maps them), the particle settings and the allowed game texture range
		// TEXTURE_MIN..TEXTURE_MAX.
		if(ipowerful == 3)
		{
			itexture = (tablet == false) ? 1 : 2;
			itexture_ui = 2;
			
			particle_trails = true;
			iparticles = 3;
			
			TEXTURE_MIN = 1;
			TEXTURE_MAX = 2;
			
			TEXTURE_MAX_UI = 2;
		}
		else if(ipowerful == 2)
		{
			itexture = 1;
			itexture_ui = 2;
			
			particle_trails = true;
			iparticles = 2;

			TEXTURE_MIN = 0;
			TEXTURE_MAX = 2;
			
			TEXTURE_MAX_UI = 2;
		}
		else if(ipowerful == 1)
		{
			itexture = (tablet == false) ? 0 : 1;
			itexture_ui = 2;
			
			particle_trails = false;
			iparticles = 1;

			TEXTURE_MIN = 0;
			TEXTURE_MAX = 1;
			
			TEXTURE_MAX_UI = 2;
		}
		else
		{
			itexture = 0;
			itexture_ui = (tablet == false) ? 1 : 2;
			
			particle_trails = false;
			iparticles = 0;
			
			TEXTURE_MIN = 0;
			TEXTURE_MAX = 0;
			
			TEXTURE_MAX_UI = 2;
		}
		
		Debug.Log("RATIO: " + ratio);
		
		ratio = (float)Screen.width / (float)Screen.height;
		
		// 4:3 (1.33) counts as ipad, 3:2 (1.5) as neither, and 16:9 (1.78) as iphone5; camera Init
		// uses ipad to size the overlay.
		if(ratio < 1.45f)
		{
			ipad = true;
			iphone5 = false;
		}
		else if(ratio < 1.7f)
		{
			ipad = false;
			iphone5 = false;
		}
		else
		{
			ipad = false;
			iphone5 = true;
		}
			
		box = GetComponent<BoxCollider>();
	
		audio_layer = GameObject.Find("AudioLayer");
		
		audio_layer_script = audio_layer.GetComponent<UnityAudioLayer>();
		audio_layer_script.InitAudio();
		
		main_camera = GameObject.Find("Main Camera");
		camera_script = main_camera.GetComponent<UnityCamera>();
		camera_script.Init(ratio, ipad);
		
		overlay_camera = GameObject.Find("Overlay Camera").GetComponent<Camera>();
		
		// The game is created after audio and camera are initialised. InitDrawing runs only after
		// the render layers exist and have their textures.
		game = new RGame(this);
		game.Initialize();
		game.InitAtlasUVs();
		
		Debug.Log("Init Render Layers Begin");
		
		num_render_layers = render_layer.Length;
		
		// Fills render_layer_script by index, so that array needs at least as many slots as
		// render_layer; each layer's index becomes its render queue.
		for ( var i = 0; i < num_render_layers; i++)
		{
			render_layer_script[i] = render_layer[i].GetComponent(typeof(UnityRenderLayer)) as UnityRenderLayer;
			render_layer_script[i].InitRenderLayer(i);
		}
		
		// Must follow the loop, because SetTexture works on the material that InitRenderLayer
		// assigns.
		LoadDefaultTextures();

		game.InitDrawing();
		
		Debug.Log("Finished Loading Unity Manager");
	}
	
	public void LoadDefaultTextures()
	{
		SetGameTextures();
		
		SetUITextures();
	}
	
	/// <summary>
	/// Layers 0–2 share the game texture level; a level outside 0–2 changes nothing.
	/// </summary>
	public void SetGameTextures()
	{
		switch(itexture)
		{
			case(0):
			{
				SetTextureURL(render_layer_script[0], 0);
				SetTextureURL(render_layer_script[1], 0);
				SetTextureURL(render_layer_script[2], 0);
			}
			break;
			
			case(1):
			{
				SetTextureURL(render_layer_script[0], 1);
				SetTextureURL(render_layer_script[1], 1);
				SetTextureURL(render_layer_script[2], 1);
			}
			break;
			
			case(2):
			{
				SetTextureURL(render_layer_script[0], 2);
				SetTextureURL(render_layer_script[1], 2);
				SetTextureURL(render_layer_script[2], 2);
			}
			break;
		}
	}
	
	/// <summary>
	/// Only layer 4 carries the UI texture.
	/// </summary>
	public void SetUITextures()
	{
		switch(itexture_ui)
		{
			case(0):
			{
				SetTextureURL(render_layer_script[4], 0);
			}
			break;
			
			case(1):
			{
				SetTextureURL(render_layer_script[4], 1);
			}
			break;
			
			case(2):
			{
				SetTextureURL(render_layer_script[4], 2);
			}
			break;
		}
	}
	
	/// <summary>
	/// Level 0, 1 or 2 picks the low, medium or high texture; any other value leaves the layer's
	/// texture unchanged.
	/// </summary>
	public void SetTextureURL(UnityRenderLayer url, int tex)
	{
		switch(tex)
		{
			case(0):
				url.SetTexture(low_texture);
				break;
			case(1):
				url.SetTexture(med_texture);
				break;
			case(2):
				url.SetTexture(hi_texture);
				break;
		}
	}
	
	private void Update()
	{
		
		game.Update();
		
	}
	
	private void LateUpdate()
	{
		
		game.Draw();
		
		for (var i = 0; i < num_render_layers ; i++)
		{
			//INFINITE BOUNDS
			render_layer_script[i].mesh.bounds = new Bounds(camera_script.cam_position, Vector3.one * 10000f);
		}
		
		for (var i = 0; i < num_render_layers ; i++)
		{
			render_layer_script[i].DrawFinal();	
		}
		
		// The phase wraps at 2π, and layer 3's reflection offset swings between 1 and 3.
		reflection_slide = (reflection_slide + RGame.FRAMETIME) % (Mathf.PI * 2f);
		
		render_layer_script[3].SetReflectionPulse(2f + 1f * Mathf.Sin(reflection_slide));
	}
	
	public void OnApplicationQuit()
	{
		game.SaveToDevice();
	}
	
	/// <summary>
	/// Only a game in GS_GAMEPLAY is flagged as paused, but state is saved whenever a game exists.
	/// </summary>
	public void OnApplicationPause()
	{
		if(game != null)
		{
			if(game.game_state == GameState.GS_GAMEPLAY)
				game.paused = true;
			
			game.SaveToDevice();
		}
	}
}
