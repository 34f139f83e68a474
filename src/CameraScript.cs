/*
 * Adjusts an orthographic camera's size to keep both fighters framed. LateUpdate zooms out while
 * either fighter is more than rangeToZoomOut from the camera's x, zooms in while both are within
 * rangeToZoomIn, and stops at the size limits. The Z key centres on the fighters and shrinks
 * toward focusSize; the V key returns to the origin at size 1.2.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {


	private Vector3 position;
	private Quaternion rotation;
	public Transform playerTransform;
	public Transform enemyTransform;
	
	public float minX;
	public float maxX;	
	
	public float rangeToZoomOut;
	public float rangeToZoomIn;
	
	public float moveSpeed;
	
	public Transform maxPoint;
	public Transform minPoint;
	public bool isMoving;
	public bool isZoompingOut ;
	public bool isZoompingIn;
	public bool isMoveToRight;
	public float targetX;
	
	public float maxZoomDistance;//z
	public float minZoomDistance;//z

	private Camera mCamera;

	public float deltaYZoomIn ;

	public bool isFocusing;
	public float focusSize ;
	// Use this for initialization
	void Start () {
		position = transform.position;
		mCamera = GetComponent<Camera> ();
		playerTransform = PlayerSpawner.instance.playerController.transform;
		enemyTransform = PlayerSpawner.instance.enemyController.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Z))
		{
			ZoomToPlayer ();
		}
		if(Input.GetKeyDown(KeyCode.V))
		{
			ZoomOutToOrigionalPos ();
		}
	}

	public void ZoomToPlayer()
	{
		isFocusing = true;
		// Centres on the midpoint of the fighters' x: a player at -1 and an enemy at 3 give x = 1.
		transform.position = new Vector3((playerTransform.position.x + enemyTransform.position.x)/2,deltaYZoomIn,-10);
	}

	public void ZoomOutToOrigionalPos()
	{
		isFocusing = false;
		transform.position = new Vector3(0,0,-10);
		mCamera.orthographicSize = 1.2f;
	}
	
	/// <summary>
	/// Runs after every Update, so the fighters' positions for this frame are final when distances
	/// are measured.
	/// </summary>
	void LateUpdate()
	{
		if(!isFocusing)
		{
			float distanceFromPlayerTranformToCamera = Mathf.Abs(playerTransform.position.x - transform.position.x);
			float distanceFromEnemyTranformToCamera = Mathf.Abs(enemyTransform.position.x - transform.position.x);
			
			// Each zoom flag stays set across frames until the size reaches its limit. Zoom-out is
			// checked first and wins if both flags are set.
			if(distanceFromPlayerTranformToCamera > rangeToZoomOut || distanceFromEnemyTranformToCamera > rangeToZoomOut)
			{
				isZoompingOut = true;
			}
			else if(distanceFromPlayerTranformToCamera < rangeToZoomIn && distanceFromEnemyTranformToCamera < rangeToZoomIn)
			{
				isZoompingIn = true;
			}
			
			if(isZoompingOut)
			{
				mCamera.orthographicSize += moveSpeed * Time.deltaTime;
				if(mCamera.orthographicSize >= maxZoomDistance)
				{
					mCamera.orthographicSize = maxZoomDistance;
					isZoompingOut = false;
				}
			}
			else if(isZoompingIn)
			{
				mCamera.orthographicSize -= moveSpeed*Time.deltaTime;
				if(mCamera.orthographicSize <= minZoomDistance)
				{
					mCamera.orthographicSize = minZoomDistance;
					isZoompingIn = false;
				}
			}
		}
		else
		{
			// While focusing, the size shrinks at moveSpeed per second and is clamped at
			// focusSize; a size already below focusSize is raised to it.
			mCamera.orthographicSize -= moveSpeed*Time.deltaTime;
			if(mCamera.orthographicSize <= focusSize)
			{
				mCamera.orthographicSize = focusSize;
			}
		}
		
	}
	

}
