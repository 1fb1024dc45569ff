/*
 * Fires a burst of confetti each time the object is enabled. It spawns confettiCount images at the
 * spawn point and, over explosionTime, flies them to random points in a fan centred straight up,
 * while showing the explosion image and playing a sound. After confettiLiveTime it fades the
 * pieces out and destroys them. Update drives the flight from the startTime countdown, and
 * ConfettiCollector handles the fade once the countdown ends. Re-enabling first destroys any
 * pieces still under spawn.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;



[RequireComponent(typeof(Image), typeof(AudioSource))]
public class Slapstick : MonoBehaviour
{
	private float hAngle;
	private AudioSource audioSource;
	private int maxSpriteIndex;
	private RectTransform me;
	private float startTime;
	private ConfettiItem[] items;

	public class ConfettiItem
	{
		public RectTransform rt;
		public Image img;
		public Vector3 start, target;
		public float distance;

	}


	public Sprite[] confetti;
	public RectTransform spawn;
	public Image explosion;
	public AudioManager audioManager;

	public float colorChannelMin = 0.5f;
	public float colorAlfa = 0.9f;
	public int confettiCount = 50;
	public float confettiMinSize = 0.5f;
	public int minRadius = 100;
	public int maxRadius = 750;
	public float angle = 90.0f;
	public float explosionTime = 0.5f;
	public float confettiLiveTime = 5f;
	public float confettiFadeStep = 0.02f;


	public Color GetRandomColor()
	{
		// One randomly chosen channel stays at colorChannelMin or above, so no colour has all
		// three channels below that minimum; for example, case 0 gives red between 0.5 and 1.
		switch (Random.Range(0, 3))
		{
		case 0:		return new Color (Random.Range (colorChannelMin, 1.0f), Random.Range (0.0f, 1.0f), Random.Range (0.0f, 1.0f), colorAlfa);
		case 1:		return new Color (Random.Range (0.0f, 1.0f), Random.Range (colorChannelMin, 1.0f), Random.Range (0.0f, 1.0f), colorAlfa);
		default:	return new Color (Random.Range (0.0f, 1.0f), Random.Range (0.0f, 1.0f), Random.Range (colorChannelMin, 1.0f), colorAlfa);
		}
	}


	void OnEnable () 
	{
		me = GetComponent<RectTransform> ();
		maxSpriteIndex = confetti.Length - 1;
		hAngle = angle * 0.5f;
		audioSource = GetComponent<AudioSource> ();
		explosion.gameObject.SetActive (false);

		Explode ();
	}


	private void Explode()
	{
		for (int i = spawn.childCount - 1; i >= 0; i--) {
			Destroy (spawn.GetChild (i).gameObject);
		}
			
		items = new ConfettiItem[confettiCount];

		for (int i = 0; i < confettiCount; i++)
		{
			ConfettiItem item = new ConfettiItem ();

			GameObject newObj = new GameObject ("ConfettiItem");
			RectTransform rtrans = newObj.AddComponent<RectTransform> ();
			float scale = Random.Range (confettiMinSize, 1.0f);

			Image image = newObj.AddComponent<Image> ();
			// The upper bound of the int Range is exclusive, so adding one back lets the last
			// sprite be chosen.
			image.sprite = confetti [Random.Range (0, maxSpriteIndex + 1)];
			image.color = GetRandomColor ();
			image.SetNativeSize ();

			rtrans.SetParent (spawn);

			// The angle spreads half of angle to each side of vertical, so 90 gives -45 to 45
			// degrees. Sin sets x and cos sets y, which puts 0 straight up.
			float localAngle = Random.Range (-hAngle, hAngle) * Mathf.Deg2Rad;
			// The int Range excludes its maximum, so the defaults give radii from 100 to 749.
			int radius = Random.Range (minRadius, maxRadius);

			item.target = new Vector3(spawn.localPosition.x + radius * Mathf.Sin (localAngle), spawn.localPosition.y + radius * Mathf.Cos (localAngle));

			Vector3 startPos = spawn.localPosition;
			rtrans.localPosition = startPos;
			item.start = startPos;

			rtrans.localScale = new Vector3 (scale, scale, scale);
			rtrans.localEulerAngles = new Vector3 (0, 0, Random.Range (0, 360));

			item.rt = rtrans;
			item.img = image;
			item.distance = Vector3.Distance (rtrans.localPosition, item.target);

			items [i] = item;
		}

		explosion.gameObject.SetActive (true);
		audioManager.PlaySFX (audioSource);
		// startTime doubles as the flight countdown; Update animates the pieces only while it is
		// positive.
		startTime = explosionTime;
	}


	// Update is called once per frame
	void Update () 
	{
		if (startTime > 0.0f)
		{
			startTime -= Time.deltaTime;
		
			if (startTime <= 0.0f) 
			{
				explosion.gameObject.SetActive (false);
				StartCoroutine (ConfettiCollector ());
			}
			else
			{
				for (int i = 0; i < confettiCount; i++) 
				{
					ConfettiItem item = items [i];

					// Progress is the elapsed fraction of the flight; for example, with 0.2 s left
					// of 0.5 s, a piece is 60% of the way to its target.
					item.rt.localPosition = Vector3.Lerp (item.start, item.target, 1.0f - startTime / explosionTime);
				}
			}
		}
	}


	public IEnumerator ConfettiCollector()
	{
		yield return new WaitForSeconds (confettiLiveTime);

		float currentAlfa = colorAlfa;

		// Alpha drops by confettiFadeStep each frame, so the defaults of 0.9 and 0.02 take about
		// 45 frames to fade.
		while (currentAlfa >= 0f) 
		{
			for (int i = 0; i < confettiCount; i++) 
			{
				ConfettiItem item = items [i];
				Color clr = item.img.color;
				clr.a = currentAlfa;
				item.img.color = clr;
			}

			yield return null;
			currentAlfa -= confettiFadeStep;
		}

		for (int i = 0; i < confettiCount; i++) 
		{
			Destroy (items [i].rt.gameObject);
		}

		items = null;
	}

}
