/*
 * Shows a mission briefing over a paused scene and starts play when the player taps, clicks or
 * presses the on-screen button. Awake settles the level number, OnEnable freezes time once, and
 * Start picks the scenery, lighting and briefing text for that level. OnGUI then draws the
 * briefing every frame, scaled from a 1280x800 layout to the real screen. start_the_game resumes
 * time and disables the component, which removes the briefing.
 */
using UnityEngine;


public class game_starter : MonoBehaviour {
	

	/// <summary>
	/// OnGUI scales every Rect field from this 1280x800 design space to the actual screen size.
	/// </summary>
	private float native_width = 1280;
	private float native_height = 800;

	/// <summary>
	/// Guards OnEnable so that time is frozen only the first time the component is enabled.
	/// </summary>
	private bool is_game_started;
	private int level_no;

    public bool play_it_is;

	public GUISkin skin;


	public Texture2D statement_bg;
	public Rect statement_bgR;
	private string[] mission_statements;

	public Rect start_briefing_labelR;

	public GUIStyle touch_to_start;

	public Rect touch_to_startR;

	public GUIStyle touch;
	public Rect touchR;

	public Material sky_1;
	public Material sky_2;

	public GameObject[] mission_1_Patches;
	public GameObject[] mission_2_Patches;

	public GameObject Direction_light_1;
	public GameObject Direction_light_2;

	// Use this for initialization
	void Awake () 
    {
		if (play_it_is) {

			GameManager game_manager = Camera.main.GetComponent<GameManager> ();

		} else {

		// A stored value of 0 is treated as unset and replaced by 1. It is written back so that
		// other scripts reading GameManager.level_no see the same level.
		level_no = GameManager.level_no;

		if (level_no == 0) {
			level_no = 1;
			GameManager.level_no = level_no;

		}

		}

	}

	void OnEnable ()
	{
		// Time stays frozen behind the briefing until start_the_game sets timeScale back to 1.
		if (is_game_started == false) 
		{

			is_game_started = true; 

			Time.timeScale = 0;
		}
	}

	// Use this for initialization
	void Start () {

		// Levels 16 and up use the second set of patches, colours and light, and levels 1 to 15
		// use the first. For example, level 17 enables mission_2_Patches[0..2] and
		// Direction_light_2.
		if (level_no > 15) {

			mission_2_Patches [0].SetActive (true);
			mission_2_Patches [1].SetActive (true);
			mission_2_Patches [2].SetActive (true);


			RenderSettings.fogColor =new  Color(0.3372549f,0.30980393f,0.25882354f,1);
			RenderSettings.ambientLight =new  Color(0.20392157f,0.20392157f,0.20392157f,1);

			Direction_light_2.SetActive (true);

		} else {

			mission_1_Patches [0].SetActive (true);
			mission_1_Patches [1].SetActive (true);
			mission_1_Patches [2].SetActive (true);


			// Only this branch assigns a skybox.
			RenderSettings.skybox = sky_1;

			RenderSettings.fogColor =new  Color(0.95686275f,0.95686275f,0.95686275f,1);
			RenderSettings.ambientLight =new  Color(0.8f,0.8f,0.8f,1);

			Direction_light_1.SetActive (true);

		}


		// The 31 entries cover indices 0 to 30, and OnGUI indexes them directly by level_no.
		mission_statements = new string[31];

		mission_statements[0] = "level zero is selected";

		mission_statements[1] = "                      1\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[2] = "                      2\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[3] = "                      3\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[4] = "                      4\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[5] = "                      5\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[6] = "                      6\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[7] = "                      7\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[8] = "                      8\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[9] = "                      9\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[10] = "                      10\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[11] = "                      11\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[12] = "                      12\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[13] = "                      13\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[14] = "                      14\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[15] = "                      15\n\nEnemies are advancing...\nEleminate all of them"; 

		// Numbering restarts here, so level 16 shows 1 and level 30 shows 15.
		mission_statements[16] = "                      1\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[17] = "                      2\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[18] = "                      3\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[19] = "                      4\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[20] = "                      5\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[21] = "                      6\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[22] = "                      7\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[23] = "                      8\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[24] = "                      9\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[25] = "                      10\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[26] = "                      11\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[27] = "                      12\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[28] = "                      13\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[29] = "                      14\n\nEnemies are advancing...\nEleminate all of them"; 
		mission_statements[30] = "                      15\n\nEnemies are advancing...\nEleminate all of them"; 



	}
	
	// Update is called once per frame
	void Update () {
  
	}

	void OnGUI ()
	{


		// For example, on a 1920x1200 screen rx = ry = 1.5, so every Rect authored for 1280x800 is
		// drawn 1.5 times larger.
		float rx = Screen.width / native_width;

		float ry = Screen.height / native_height;


		// The matrix must be set before any drawing so that the Rect fields are read in design
		// coordinates.
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (rx, ry, 1));

		GUI.DrawTexture (statement_bgR, statement_bg);


		// This uses the skin's second custom style, so skin needs at least two custom styles.
		GUI.Label (start_briefing_labelR, mission_statements[level_no], skin.customStyles[1] );

		// Any touch, a left-mouse release or the transparent button can start the game.
		if (Input.touchCount > 0 || Input.GetMouseButtonUp(0) || GUI.Button(touch_to_startR, "", touch_to_start))
		{
			// When fingers are down, the game starts only once a touch reaches the Ended phase, so
			// holding a finger on the screen does not start it.
			if (Input.touchCount > 0) {
				foreach (Touch fingerTouch in Input.touches) {
					if (fingerTouch.phase == TouchPhase.Ended) {
						start_the_game ();
					}
				}
			} else {

				start_the_game ();
			}
		}
	}

	private void start_the_game ()
	{

		Time.timeScale = 1;
		// Disabling the component stops OnGUI from drawing the briefing. Because is_game_started
		// is already true, re-enabling the component will not freeze time again.
		this.enabled = false;

	}



}
