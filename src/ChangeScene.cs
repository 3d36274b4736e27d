/*
 * Fades a full-screen texture to opaque, loads the named scene, then fades back out and destroys
 * itself. StartChange creates a single "changer" instance from Resources that survives the load,
 * so the same object finishes the fade in the new scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class ChangeScene : MonoBehaviour
{
	public Texture image;
	public float nowalpha=0;
	public float addtime=5;
	private double lastTime;
	public bool isOut=true;
	public	string loadName=string.Empty;
	
	public UnityEvent blackTriggerEvent = new UnityEvent();
	
	public UnityEvent blackFinishEvent = new UnityEvent();

	public bool hasPlayBalckTriggerEvent=false;
	


	public static string lastSceneName=string.Empty;
	// Use this for initialization
	void Start()
	{
		lastTime=Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update()
	{
		// Real time ignores Time.timeScale, and alpha changes by addtime per second, so an addtime
		// of 2 reaches black in 0.5 s.
		float dt=Time.realtimeSinceStartup-(float)lastTime;
		if(isOut)
		{
			nowalpha+=dt*addtime;
			if(nowalpha>=1)
			{	
				nowalpha=1f;
				isOut=false;
				// Recorded before the load so code in the next scene can read which scene was
				// left.
				lastSceneName=Application.loadedLevelName;
				DOTween.Clear(false);
				Application.LoadLevel(loadName);
				if(!hasPlayBalckTriggerEvent)
				{
					hasPlayBalckTriggerEvent=true;
					blackTriggerEvent.Invoke();
				}
			}
		}
		else
		{
			nowalpha-=dt*addtime;
			if(nowalpha<=0)
			{


					blackFinishEvent.Invoke();
				Destroy(gameObject);

			}
		}
		lastTime=Time.realtimeSinceStartup;
	}
	
	public void OnGUI()
	{
		GUI.depth=0;
		Color oldc=GUI.color;
		GUI.color=new Color(1f,1f,1f,nowalpha);
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),image);
		GUI.color=oldc;

	}
	
	
	
	public static void StartChange(string scenename,float caddtime=2)
	{
		// The name lookup stops a second call during a fade from starting another change.
		if(!GameObject.Find("changer"))
		{
			GameObject go=(GameObject)GameObject.Instantiate(Resources.Load("changer"));
			GameObject.DontDestroyOnLoad(go);
			go.GetComponent<ChangeScene>().addtime=caddtime;
			go.GetComponent<ChangeScene>().loadName=scenename;
			go.name="changer";
		}
	}
}
