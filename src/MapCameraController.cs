/*
 * Moves the map camera with mouse or touch input in LateUpdate, and also moves it automatically to
 * guide or log targets. Screen points are projected onto the y = 0 ground plane, so a drag pans
 * the camera to keep the grabbed ground point under the pointer. A two-finger pinch moves the
 * camera toward the ground point under the fingers' midpoint. After a release, the last few
 * pointer samples set an inertia speed, which then decays frame by frame. Each user-driven move
 * passes through CheckPosition, which clamps height, z and x against the BigMap size. Drag and
 * stretch messages are broadcast for other listeners, and this class also uses them to kill
 * running DOTween tweens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// One pointer sample used for inertia: its screen position and the frame's delta time.
/// </summary>
public class DragMouseInfo
{
	public Vector2 Position = Vector2.zero;
	public float DeltaTime = 0;
}

public class MapCameraController : MonoBehaviour
{
	private bool startDrag = false;
	public float ZoomSpeed = 4.0f;
	/// <summary>
	/// Threshold on the squared ground-plane distance, so a drag starts only after the grabbed
	/// point moves more than 30 units (30² = 900).
	/// </summary>
	private float kMinMoveOffset = 900f;
	private Vector2 lastTouchPos1 = Vector2.zero;
	private Vector2 lastTouchPos2 = Vector2.zero;
	private bool startDragOfTouch = false;
	
	/// <summary>
	/// Vector3.one means no pinch pivot; at pinch start it becomes the ground point under the
	/// finger midpoint, and it is reset when neither finger moves.
	/// </summary>
	private Vector3 mPositionInMapTrace = Vector3.one;
	
	private bool mCameraIsMovingByDrag;
	/// <summary>
	/// True once a drag or pinch has moved the camera during the current press; cleared on mouse up
	/// or when no fingers touch.
	/// </summary>
	public static bool IsDraggedInCurClick = false;
	
	private bool mInertiaMove = false;
	
	private float mInertiaMoveSpeed = 0f;

	/// <summary>
	/// Only the newest five samples are kept, so inertia is measured over roughly the last five
	/// frames.
	/// </summary>
	private int mInertiaMoveMaxCount = 5;

	private Vector2 mLastFrameMousePosition = Vector2.zero;
	private Vector3 mLastFrameCameraPosition = Vector3.zero;

	private Vector2 mLastFrameMiddlePositionOfTouch = Vector2.zero;
	private Vector3 mLastFrameCameraPositionOfTouch = Vector3.zero;

	/// <summary>
	/// Not normalized; its length, start minus end on the ground plane, scales the inertia step
	/// together with the speed.
	/// </summary>
	private Vector3 mInertiaMoveDirection = Vector2.zero;
	private Queue<DragMouseInfo> mInertiaMoveLastFrameMousePositions = new Queue<DragMouseInfo>();
	
	public GameObject[] ExcludeUITraceForMapDrag = new GameObject[0];
	
	/// <summary>
	/// Inspector limit that Start may lower so the map still covers the whole view.
	/// </summary>
	public float MaxCameraHeight;
	public float MinCameraHeight;
	
	public Transform MapUITransform;
	public BigMap BigMapComponent;
	private float mCameraRotationRad;
	private float mHalfFOV;

	/// <summary>
	/// Set only when a press begins outside UI (ignoring ExcludeUITraceForMapDrag), and cleared on
	/// release; drags are ignored without it.
	/// </summary>
	private bool isDragCameraEnable;

	/// <summary>
	/// Cleared only by DoMoveToTarget; while false, LateUpdate does nothing.
	/// </summary>
	private bool mCanMove = true;

	// for guide
	private bool mAutoMoveForGuide = false;
	private bool mAutoMoveForLog = false;
	private GameObject mGuideTargetGo;
	private Vector3 mTargetPosForGuide = Vector3.zero;
	private float mMoveSpeedForGuide = 0f;
    private Callback mMoveToTargetCallback;
	/// <summary>
	/// Set from NOTIFY_CAMERA_TOGGLE_INGUIDE; when false, user input is ignored but auto-moves
	/// still run.
	/// </summary>
	private bool guideToggle = true;
	private GuideStepInfo mCurGuideID = new GuideStepInfo();
	
	void Awake()
	{
		Messenger.AddListener("CAMERAL_STRETCH", OnCameraStretch);
		Messenger.AddListener<object>("CAMERADRAG", OnCameraDrag);
		Messenger.AddListener<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", OnGuideToggleChange);
    }

	void Start() 
	{
		// Pitch and half the vertical field of view, in radians, are used by the height and
		// position limits.
		mCameraRotationRad = gameObject.transform.eulerAngles.x * Mathf.Deg2Rad;
		mHalfFOV = Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad;
		// Height at which CheckPosition's x margin (xDetal) equals half the map width, so the x
		// clamp still has room up to MaxCameraHeight.
		MaxCameraHeight = Mathf.Min(MaxCameraHeight, BigMapComponent.MapWidth /2f / Camera.main.aspect / Mathf.Sin(mHalfFOV) * Mathf.Cos(90*Mathf.Deg2Rad - mCameraRotationRad + mHalfFOV));
		// Height at which zMin and zMax in CheckPosition meet: H / (tan(90°-pitch+half) -
		// tan(90°-pitch-half)).
		MaxCameraHeight = Mathf.Min(MaxCameraHeight, BigMapComponent.MapHeight / (Mathf.Tan(90*Mathf.Deg2Rad - mCameraRotationRad + mHalfFOV) - Mathf.Tan(90*Mathf.Deg2Rad - mCameraRotationRad - mHalfFOV)));

		mCanMove = true;
		if (Common.Base.Singleton<UserGuideManager>.GetInstance().IfNowInGuide())
		{
			StartCoroutine(MoveToTarPosWhenEnterScene());
		}
	}

	IEnumerator MoveToTarPosWhenEnterScene()
	{
		// Waits one frame before asking UIMap for the entry target.
		yield return null;
		Vector3 tarPos = Common.Base.MonoSceneSingleton<UIMap>.GetInstance().GetCameraTarPosWhenEnterScene();
		// Vector3.one means there is no target to move to.
		if (tarPos != Vector3.one)
		{
			Vector3 tempCurPos = gameObject.transform.position;
			// Backs off from the target along the view direction while keeping the current height.
			// Example: camera y 100, target y 0, forward.y -0.5 gives tempL 200, so tempTar =
			// target - forward*200 with y = 100.
			float tempL = (tempCurPos.y - tarPos.y) / gameObject.transform.forward.y * -1f;
			Vector3 tempTar = tarPos + gameObject.transform.forward * -1f * tempL;
			// The 1.2 s tween is clamped on every update and is killed by any CAMERADRAG or
			// CAMERAL_STRETCH message.
			gameObject.transform.DOMove(tempTar, 1.2f).Play().OnUpdate(OnCheckPositionWhenDoMove);
		}
		yield return null;
	}

	private void OnCheckPositionWhenDoMove()
	{
		transform.position = CheckPosition(transform.position, Vector3.zero);
	}

	private void DoMoveToTarget(TweenCallback cb)
	{
		mCanMove = false;
	}

	/// <summary>
	/// Clamps height first, then z and x using the clamped height. A non-zero direction slides the
	/// point along that line to the height limit, so a zoom keeps its aim.
	/// </summary>
	private Vector3 CheckPosition(Vector3 position, Vector3 direction)
	{
		//For z
		if (position.y > MaxCameraHeight)
		{
			if (direction != Vector3.zero)
			{
				position = GetPositionInLine(position, position + direction, MaxCameraHeight);
			}
			else
			{
				position.y = MaxCameraHeight;
			}
		}
		else if (position.y < MinCameraHeight)
		{
			if (direction != Vector3.zero)
			{
				position = GetPositionInLine(position, position + direction, MinCameraHeight);
			}
			else
			{
				position.y = MinCameraHeight;
			}
		}
		// Example: pitch 45°, half FOV 15°, y 100, MapHeight 1000 gives zMin = -(500 + 100·tan30°)
		// ≈ -557.7 and zMax = 500 - 100·tan60° ≈ 326.8.
		float zMin = -1f * (BigMapComponent.MapHeight / 2f + position.y * Mathf.Tan(90 * Mathf.Deg2Rad - mCameraRotationRad - mHalfFOV));
		if (position.z < zMin)
		{
			position.z = zMin;
		}
		else
		{
			float zMax = BigMapComponent.MapHeight / 2f - position.y * Mathf.Tan(90*Mathf.Deg2Rad - mCameraRotationRad + mHalfFOV);
			if (position.z > zMax)
			{
				position.z = zMax;
			}	
		}

		//For x
		float xDetal = Camera.main.aspect * (position.y / Mathf.Cos(90*Mathf.Deg2Rad - mCameraRotationRad + mHalfFOV) * Mathf.Sin(mHalfFOV));
		if (position.x - xDetal < -1f * BigMapComponent.MapWidth / 2f)
		{
			position.x = -1f * BigMapComponent.MapWidth / 2f + xDetal;
		}
		else if (position.x + xDetal > BigMapComponent.MapWidth / 2f)
		{
			position.x = BigMapComponent.MapWidth / 2f - xDetal;
		}
		return position;
	}
	
	private void OnDestroy()
	{
		Messenger.RemoveListener("CAMERAL_STRETCH", OnCameraStretch);
		Messenger.RemoveListener<object>("CAMERADRAG", OnCameraDrag);
		Messenger.RemoveListener<bool>("NOTIFY_CAMERA_TOGGLE_INGUIDE", OnGuideToggleChange);
	}
	
	private void OnGuideToggleChange(bool arg1)
	{
		guideToggle = arg1;
	}

	/// <summary>
	/// Returns the point on the line through p1 and p2 at height y. Example: p1 (0,10,0), p2
	/// (10,0,0), y 5 gives t 0.5 and (5,5,0). A horizontal line returns Vector3.zero.
	/// </summary>
	public static Vector3 GetPositionInLine(Vector3 p1, Vector3 p2, float y)
	{
		Vector3 resultPot = Vector3.zero;
		resultPot.y = y;
		if (p2.y == p1.y)
		{
			return Vector3.zero;
		}
		float t = (y - p1.y) / (p2.y - p1.y);
		resultPot.x = t * (p2.x - p1.x) + p1.x;
		resultPot.z = t * (p2.z - p1.z) + p1.z;
		return resultPot;
	}

	/// <summary>
	/// The target keeps the camera's current height, so the move is horizontal; a null guideID
	/// leaves the previous group and step in place.
	/// </summary>
	public void BeginCameraAutoMoveForGuide(GameObject targetGo, float speed, GuideStepInfo guideID, Callback callback = null)
	{
		mAutoMoveForGuide = true;
		mGuideTargetGo = targetGo;
		mTargetPosForGuide = targetGo.transform.position;
		mTargetPosForGuide.y = Camera.main.transform.position.y;
		mMoveSpeedForGuide = speed;
		if (guideID != null)
		{
			mCurGuideID.Group = guideID.Group;
			mCurGuideID.Step = guideID.Step;
		}

        mMoveToTargetCallback = callback;
	}

	public void BeginCameraAutoMoveForLog(GameObject targetGo, float speed)
	{
		mAutoMoveForLog = true;
		mGuideTargetGo = targetGo;
		mTargetPosForGuide = targetGo.transform.position;
		mTargetPosForGuide.y = Camera.main.transform.position.y;
		mMoveSpeedForGuide = speed;
	}

	private void CameraAutoMoveForGuide()
	{
		// Arrival counts as within 10 units; the MoveTowards step is per frame, not scaled by
		// time.
		if (Vector3.Distance(mTargetPosForGuide, Camera.main.transform.position) < 10)
		{
			// The end message is sent only when an ID is set, and it is cleared so the message is
			// sent once.
			if (!mCurGuideID.ifClean())
			{
				Messenger.Broadcast<GuideStepInfo, GameObject>("NOTIFY_CAMERA_AUTO_MOVE_END_GUIDE", mCurGuideID, mGuideTargetGo);
				mCurGuideID.Clean();
			}
			mGuideTargetGo = null;
			mAutoMoveForGuide = false;

            // Cleared after the call so the callback runs once per move.
            if (mMoveToTargetCallback != null)
            {
                mMoveToTargetCallback();
                mMoveToTargetCallback = null;
            }
		}
		else
		{
			Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, mTargetPosForGuide, mMoveSpeedForGuide);
			// This also makes Land treat the next release as a drag, and makes OnCameraDrag kill
			// any tween.
			Messenger.Broadcast<object>("CAMERADRAG", gameObject);
		}
	}

	private void CameraAutoMoveForLog()
	{
		if (Vector3.Distance(mTargetPosForGuide, Camera.main.transform.position) < 10)
		{
			mGuideTargetGo = null;
			mAutoMoveForLog = false;
			
			// Moves toward a log target are not clamped on the way; the final position is clamped
			// on arrival.
			OnCheckPositionWhenDoMove();
		}
		else
		{
			Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, mTargetPosForGuide, mMoveSpeedForGuide);
			Messenger.Broadcast<object>("CAMERADRAG", gameObject);
		}
	}

	/// <summary>
	/// Priority: frozen, guide move, log move, guide toggle off, then user input. Each earlier case
	/// skips the rest.
	/// </summary>
	void LateUpdate()
	{
		if(mCanMove == false)
		{
			return;
		}

		if (mAutoMoveForGuide == true)
		{
			CameraAutoMoveForGuide();
			return;
		}

		if (mAutoMoveForLog == true)
		{
			CameraAutoMoveForLog();
			return;
		}

		if (guideToggle == false)
		{
			return;
		}

		if (Input.GetMouseButtonDown(0) && ! Util.IsPointerOverUIObjectWithExclude(Input.mousePosition, ExcludeUITraceForMapDrag))
		{
			isDragCameraEnable = true;
			// A new press stops inertia in the same frame, before the inertia check below.
			mInertiaMove = false;
			mInertiaMoveLastFrameMousePositions.Clear();
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			isDragCameraEnable = false;
		}
		
		// While inertia runs, no drag or zoom input is handled.
		if (mInertiaMove)
		{
			InertiaMove();
		}
		else
		{
			if (Util.IsOnTouchDevice())
			{
				if (Input.touchCount > 0)
				{
					mInertiaMove = false;
				}
				else
				{
					// With no fingers down, the current click no longer counts as dragged.
					IsDraggedInCurClick = false;
				}
				if (Input.touchCount > 1)
				{
					//+++++++++++++进行缩放+++++++++++
					if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
					{
						if (mPositionInMapTrace == Vector3.one)
						{
							Vector2 center = (Input.GetTouch(0).position + Input.GetTouch(1).position)/ 2;
							Vector3 p1 = Camera.main.ScreenToWorldPoint(new Vector3(center.x, center.y, Camera.main.nearClipPlane));
							// The line from the near-plane point to the camera, cut at y = 0,
							// gives the ground point under the midpoint.
							mPositionInMapTrace = GetPositionInLine(p1, gameObject.transform.position, 0);
						}

						Vector2 p1t = Input.GetTouch(0).position;
						Vector2 p2t = Input.GetTouch(1).position;
						// Example: fingers going from 100 to 110 px apart give 12100 - 10000 =
						// 2100, so with ZoomSpeed 4 the camera moves 2100·0.0003·4 ≈ 2.5 units
						// toward the pivot.
						float dis = GetDistance(p1t, p2t);
						Vector3 direction = mPositionInMapTrace - gameObject.transform.position;
						Vector3 cameraPos = gameObject.transform.position + direction.normalized * dis * 0.0003f * ZoomSpeed;
						transform.position = cameraPos;
						// Stored so the pinch pan in CheckDrag starts from the zoomed position.
						mLastFrameCameraPositionOfTouch = cameraPos;

						CheckDrag(p1t,p2t,direction);

						lastTouchPos1 = Input.GetTouch(0).position;
						lastTouchPos2 = Input.GetTouch(1).position;
						Messenger.Broadcast("CAMERAL_STRETCH");	
					}
					else
					{
						lastTouchPos1 = Vector2.zero;
						lastTouchPos2 = Vector2.zero;
						mPositionInMapTrace = Vector3.one;
					}
					// A pinch resets single-finger drag state and the samples, so lifting one
					// finger does not fling the map.
					startDrag = false;
					mCameraIsMovingByDrag = false;
					mInertiaMoveLastFrameMousePositions.Clear();
				}
				else
				{
					if (Input.touchCount == 1)
					{
						if (Input.GetTouch(0).phase != TouchPhase.Ended)
						{
							DragMouseInfo newInfo = new DragMouseInfo();
							newInfo.DeltaTime = Time.deltaTime;
							newInfo.Position = Input.GetTouch(0).position;
							mInertiaMoveLastFrameMousePositions.Enqueue(newInfo);
							if (mInertiaMoveLastFrameMousePositions.Count > mInertiaMoveMaxCount)
							{
								mInertiaMoveLastFrameMousePositions.Dequeue();
							}
						}
						else
						{
							if (mInertiaMoveLastFrameMousePositions.Count > 0)
							{
								Vector3 start = GetPlanePoint(mInertiaMoveLastFrameMousePositions.Dequeue().Position);
								// Total time is this frame's delta plus the deltas of the samples
								// left after the first. Example: five samples of 0.016 s give 0.08
								// s.
								float timeTotal = Time.deltaTime;
								while (mInertiaMoveLastFrameMousePositions.Count > 0)
								{
									timeTotal += mInertiaMoveLastFrameMousePositions.Dequeue().DeltaTime;
								}
							
								if (timeTotal > 0)
								{
									mInertiaMove = true;
									Vector3 end = GetPlanePoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
									// Example: 200 ground units over 0.08 s gives 200 / 0.08 / 250
									// = 10.
									mInertiaMoveSpeed = (start- end).magnitude / timeTotal / 250f;
									mInertiaMoveDirection = (start- end);
								}
							}
						}		
					}
					if (Input.touchCount == 1 && isDragCameraEnable)
					{
						CheckDrag(Input.GetTouch(0).position);
					}
					else
					{
						startDrag = false;
						mCameraIsMovingByDrag = false;
					}				
					// Clears pinch state so the next pinch starts fresh.
					startDragOfTouch = false;
					lastTouchPos1 = Vector2.zero;
					lastTouchPos2 = Vector2.zero;
				} 
			}
			else
			{
				if (Input.GetAxis("Mouse ScrollWheel") != 0)
				{
					// Example: scroll 0.1 with ZoomSpeed 4 moves 400 units along forward;
					// CheckPosition then slides the point back to the height limit along the same
					// line.
					Vector3 direction = transform.forward * ZoomSpeed * Input.GetAxis("Mouse ScrollWheel") * 1000;
					Vector3 pos1 = transform.position + direction;
					transform.position = CheckPosition(pos1, direction);
					Messenger.Broadcast("CAMERAL_STRETCH");
				}

				if (Input.GetMouseButton(0) && isDragCameraEnable)
				{
					CheckDrag(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
					DragMouseInfo newInfo = new DragMouseInfo();
					newInfo.Position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
					newInfo.DeltaTime = Time.deltaTime;
					mInertiaMoveLastFrameMousePositions.Enqueue(newInfo);
					if (mInertiaMoveLastFrameMousePositions.Count > mInertiaMoveMaxCount)
					{
						mInertiaMoveLastFrameMousePositions.Dequeue();
					}				
				}
				else
				{
					startDrag = false;
					mCameraIsMovingByDrag = false;
				}
				
				// Same inertia set-up as the touch path, taken on mouse release.
				if (Input.GetMouseButtonUp(0) && mInertiaMoveLastFrameMousePositions.Count > 0)
				{
					Vector3 start = GetPlanePoint(mInertiaMoveLastFrameMousePositions.Dequeue().Position);
					float timeTotal = Time.deltaTime;
					while (mInertiaMoveLastFrameMousePositions.Count > 0)
					{
						timeTotal += mInertiaMoveLastFrameMousePositions.Dequeue().DeltaTime;
					}
					
					if (timeTotal > 0)
					{
						mInertiaMove = true;
						Vector3 end = GetPlanePoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
						mInertiaMoveSpeed = (start- end).magnitude / timeTotal / 250f;
						mInertiaMoveDirection = (start- end);
					}
				}

				if (Input.GetMouseButtonUp(0))
				{
					IsDraggedInCurClick = false;
				}
			}
		}
	}
	
	//内切
	private void CheckDrag(Vector2 touch1, Vector2 touch2, Vector3 direction)
	{
		// The first pinch frame only records the midpoint and the camera position; panning starts
		// on the next frame.
		if (!startDragOfTouch)
		{
			startDragOfTouch = true;
			mLastFrameMiddlePositionOfTouch = (touch1 + touch2) / 2;
			mLastFrameCameraPositionOfTouch = transform.position;
		}
		else
		{
			Vector3 p1 = GetPlanePoint(mLastFrameMiddlePositionOfTouch);
			Vector3 p2 = GetPlanePoint((touch1 + touch2) / 2);
			Vector3 assemble = p1 - p2;
			// Pans from the stored camera position, which is clamped along the zoom direction.
			transform.position = CheckPosition(mLastFrameCameraPositionOfTouch + assemble, direction);
			mLastFrameMiddlePositionOfTouch = (touch1 + touch2) / 2;
			mLastFrameCameraPositionOfTouch = transform.position;
			IsDraggedInCurClick = true;
		}
	}
	private void CheckDrag(Vector2 pos)
	{
		// The first call only records the anchor; movement is measured from it afterward.
		if (!startDrag)
		{
			mLastFrameMousePosition = pos;
			mLastFrameCameraPosition = transform.position;
			startDrag = true;
		}
		else
		{
			Vector3 p1 = GetPlanePoint(mLastFrameMousePosition);
			Vector3 p2 = GetPlanePoint(pos);
			// The camera moves opposite to the pointer, so the grabbed ground point stays under
			// it.
			Vector3 movement = p1 - p2;
			// When the dead zone is passed, the drag latches and this frame's movement is dropped,
			// so the camera does not jump by the threshold distance.
			if (movement.sqrMagnitude > kMinMoveOffset && !mCameraIsMovingByDrag)
			{
				mCameraIsMovingByDrag = true;
				mLastFrameCameraPosition = transform.position;
				movement = Vector3.zero;
			}
			if (mCameraIsMovingByDrag)
			{
				Vector3 tempP = mLastFrameCameraPosition + movement;
				transform.position = CheckPosition(tempP, Vector3.zero);
				mLastFrameMousePosition = pos;
				mLastFrameCameraPosition = transform.position;
				IsDraggedInCurClick = true;
				Messenger.Broadcast<object>("CAMERADRAG", gameObject);
			}

		}
	}
	
	//惯性
	private void InertiaMove()
	{
		// Speed falls by (s²/7 + 3s + 1) per second. Example: s 10 and dt 0.02 lose about 0.91,
		// giving 9.09; the +1 term means it reaches zero.
		mInertiaMoveSpeed += Time.deltaTime * ((Mathf.Pow(mInertiaMoveSpeed, 2) / 7) + (mInertiaMoveSpeed * 3) + 1 ) * -1;
		if (mInertiaMoveSpeed <= 0)
		{
			mInertiaMove = false;
			mInertiaMoveLastFrameMousePositions.Clear();
		}
		else
		{	
			Vector3 pos = gameObject.transform.position + Time.deltaTime * mInertiaMoveSpeed * mInertiaMoveDirection;
			transform.position = CheckPosition(pos, Vector3.zero);	
			Messenger.Broadcast<object>("CAMERADRAG", gameObject);
		}
	}	
	
	private void OnCameraDrag(object obj)
	{
		// Stops tweens without completing them, so user movement cancels the enter-scene move.
		transform.DOKill(false);
	}
	
	private void OnCameraStretch()
	{
		transform.DOKill(false);
	}
	
	/// <summary>
	/// Casts the ray from the camera through the screen point onto y = 0. Example: camera y 100 and
	/// ray y -0.5 give distance 200.
	/// </summary>
	Vector3 GetPlanePoint(Vector2 mousePos)
	{
		Vector3 pos1 = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, Camera.main.nearClipPlane));
		Vector3 lineVec = (pos1 - transform.position).normalized;
		float distance = -transform.position.y / lineVec.y;
		return transform.position + (lineVec * distance);
	}
	
	float GetDistance(Vector2 pos1, Vector2 pos2)
	{
		// Returns 0 on the first pinch frame, before any previous finger positions are stored.
		if (lastTouchPos1 == Vector2.zero && lastTouchPos2 == Vector2.zero)
		{
			return 0f;
		}
		else
		{
			return (pos2 - pos1).sqrMagnitude - (lastTouchPos2 - lastTouchPos1).sqrMagnitude;
		}
	}
}
