/*
 * Runs a hidden rendering setup that looks for wall hacks. A static entry point finds or creates
 * the single detector, stores the caller's spawn position, false-positive allowance and callback,
 * and then OnStartDetection builds helper objects in a fixed order: a test cube, a camera quad
 * with its own camera drawing into a screen-sized temporary render texture, and an inactive input
 * object. DetectionRoutine polls the renderers' visibility each frame. IsCheatDetected reads that
 * texture back and records corner hits in detections and lastDetectionFrame, which Update turns
 * into a report on a later frame. The static Instance and frameCounter are shared by every
 * component of this type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.Common;
using CodeStage.AntiCheat.Storage;
using CodeStage.AntiCheat.Utils;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
namespace CodeStage.AntiCheat.Detectors
{
	[AddComponentMenu(Constants.COMPONENTS_MENU_NAME + "Wall Hack Detector")]
	[DisallowMultipleComponent]
	[HelpURL(Constants.DOCS_URL_WALLHACK_DETECTOR)]
	public class WallHackDetector : ACTkDetectorBase
	{ 
		internal const string DetectorName = "WallHack Detector";
		internal const string LogPrefix = "[ACTk] WallHack Detector: ";
		private const string ServiceContainerName = "[WH Detector Service]";
		/// <summary>
		/// InitShader passes this name to Shader.Find, and the material built from the result is
		/// destroyed in OnDestroy.
		/// </summary>
		private const string WireframeShaderName = "Hidden/ACTk/WallHackTexture";
		private const int ShaderTextureSize = 4;
		private const int RenderTextureSize = 4;

		private readonly Vector3 rigidPlayerVelocity;
		/// <summary>
		/// Being static, this counter is shared by all detectors and outlives any one of them.
		/// Update advances it by one whenever it differs from Time.frameCount.
		/// </summary>
		private static int frameCounter;
		/// <summary>
		/// Allocated once and reused by DetectionRoutine, so waiting for the end of a frame creates
		/// no new object each time.
		/// </summary>
		private readonly WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

		[Tooltip("Check players' RigidBodies for changes?")] 
		[SerializeField] private bool checkRigidbody = true;

		[Tooltip("Check players' CharacterControllers for changes?")] 
		[SerializeField] private bool checkController = true;

		[Tooltip("Should we check for enabled Wireframe render mode?\n\nNote that every frame Graphics.SetRenderingMode will be called!")]
		[SerializeField] private bool checkWireframe = true;

		[Tooltip("Should we check for raycasts from Main Camera?\n\nRaycasts will be done from main camera toward [player - 1] assuming that player 1 is always active!\nCheatEngine’s Wallhack in wireframe mode, when the entire view is switched to wireframe view, is getting detected with the combination of ‘Check Wireframe’ and ‘Check Raycast’. It checks the view with TWO screenshots when both blue and red cubes are put in-game side by side and make sure they are in the same color when they are seen from an opposite angle, so we can utilize raycast for that. The trade off is that raycasting needs to be done every frame, that is heavy. To mitigate this problem, there is the Raycast Delay, which you can control how many frames to skip for raycasting. \nBut if you set big delay, cheaters may break the wireframe by moving faster.")]
		[SerializeField] private bool checkRaycast = true;

		[Tooltip("Non-zero value indicates delayed change mode.\n\nAnytime Wireframe render mode enabled, detector will wait for specified amount of frames before final decision.\nThis allows to filter rapid changes caused by the certain software at the game start.\nIf wireframe view is still enabled after given frames quantity cheat is reported")]
		[Range(0,300)]
		public int wireframeDelay = 0;

		/// <summary>
		/// Used in Update. A value of 0 allows a report on every counted frame; otherwise only
		/// counter values divisible by it qualify, so a delay of 3 lets counters 0, 3, 6 and so on
		/// through.
		/// </summary>
		[Tooltip("How many frames to skip while raycasting, until next ray.\n\nSkipping less frames does more checks but affects performance")]
		[Range(0,300)]
		public int raycastDelay = 0;

		/// <summary>
		/// Replaced by the servicePosition passed to StartDetectionInternal, so the inspector value
		/// only matters through the overloads that read it back.
		/// </summary>
		[Tooltip("A spawn position of test cube that hides inside the wall behind a player")]
		public Vector3 spawnPosition = new Vector3(0, 0, 500f);

		/// <summary>
		/// Copied into falsePositivesLeft by ResetState.
		/// </summary>
		[Tooltip("How many times detector should make correction after first false positive detection. Before giving false positive if wireframe detected. The idea behind is if user opening a gameplay on wireframe mode, the correct behaviour is, wait a bit and switch back to normal render mode and make sanity check before give false positive")]
		public byte maxFalsePositives;

		private GameObject testCube;
		private GameObject cameraObject;
		private GameObject inputDetectorGameObject;
		private Camera cam;
		private MeshRenderer testCubeRenderer;
		private MeshRenderer cameraQuadRenderer;
		private Color solidColor;
		private Color wireframeColor;
		private Shader shader;
		private Material quadMaterial;
		private Texture2D solidTexture;
		private Texture2D wireframeTexture;
		private RenderTexture renderTexture;
		/// <summary>
		/// Holds how many of the four sampled cube corners matched cyan in the last IsCheatDetected
		/// pass, from 0 to 4. Update reads it.
		/// </summary>
		private int detections;
		/// <summary>
		/// Time.frameCount at the last positive corner match. Update compares it with the current
		/// frame so that a hit is reported only on a later frame.
		/// </summary>
		private int lastDetectionFrame;
		private Rigidbody rb;
		private CharacterController cc;
		private float rbSpeed;
		private byte falsePositivesLeft;
		/// <summary>
		/// These three hold 1 or 0 snapshots of the CharacterController flags, taken in
		/// InitCharacterController.
		/// </summary>
		private byte ccEnabled;
		private byte ccIsTrigger;
		private byte ccDetectCollisions;
		private bool wireframeDetected;

		private readonly RaycastHit[] raycastHits = new RaycastHit[3];

		/// <summary>
		/// Gets and sets checkController, the same flag that the controller toggle in the inspector
		/// edits.
		/// </summary>
		public bool IsWallhackSuspected
		{
			get { return checkController; }
			set { checkController = value; }
		}

		public bool IsRaycastEnabled
		{
			get { return checkRaycast; }
			set { checkRaycast = value; }
		}

		public bool IsWireframeEnabled
		{
			get { return checkWireframe; }
			set { checkWireframe = value; }
		}

		public bool IsRigidbodyEnabled
		{
			get { return checkRigidbody; }
			set { checkRigidbody = value; }
		}

		/// <summary>
		/// Returns the static Instance if one is set. Otherwise it creates a GameObject named
		/// DetectorName and adds this component to it, and Awake then makes that component the
		/// Instance.
		/// </summary>
		public static WallHackDetector AddToSceneOrGetExisting()
		{
			if (ExistingInstance != null)
			{
				return ExistingInstance;
			}
			GameObject detectorObject = new GameObject(DetectorName);
			return detectorObject.AddComponent<WallHackDetector>();
		}

		public static void StartDetection()
		{
			StartDetection(null);
		}

		/// <summary>
		/// Each overload fills one missing argument from the current detector and passes it on. A
		/// freshly created detector therefore supplies its field defaults: a spawn position of (0,
		/// 0, 500) and zero false positives.
		/// </summary>
		public static void StartDetection(Action callback)
		{
			StartDetection(callback, AddToSceneOrGetExisting().spawnPosition);
		}

		public static void StartDetection(Action callback, Vector3 servicePosition)
		{
			StartDetection(callback, servicePosition, AddToSceneOrGetExisting().maxFalsePositives);
		}

		public static void StartDetection(Action callback, Vector3 servicePosition, byte maxErrors)
		{
			AddToSceneOrGetExisting().StartDetectionInternal(callback, servicePosition, maxErrors);
		}

		/// <summary>
		/// Does nothing when no detector exists.
		/// </summary>
		public static void StopDetection()
		{
			if (Instance != null)
			{
				Instance.OnStopDetection();
			}
		}

		/// <summary>
		/// Destroys only the component, not its GameObject. OnDestroy then releases the texture and
		/// removes the helper objects.
		/// </summary>
		public static void Dispose()
		{
			if (Instance != null)
			{
				Destroy(Instance);
			}
		}

		#region unity methods

		/// <summary>
		/// Single instance of the detector.
		/// </summary>
		public static WallHackDetector Instance { get; private set; }
		private static WallHackDetector ExistingInstance => Instance;

		private WallHackDetector() { }

		/// <summary>
		/// Whichever detector wakes last becomes Instance, and OnStartDetection assigns it again.
		/// </summary>
		private void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// Returns the render texture to Unity's temporary pool rather than destroying it, since it
		/// came from GetTemporary. The helper objects, textures and material made during start are
		/// destroyed here and nowhere else.
		/// </summary>
		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (renderTexture != null)
			{
				RenderTexture.ReleaseTemporary(renderTexture);
			}
			Destroy(testCube);
			Destroy(cameraObject);
			Destroy(inputDetectorGameObject);
			Destroy(solidTexture);
			Destroy(wireframeTexture);
			Destroy(quadMaterial);

			Instance = null;
		}

		private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			// Checks the static Instance rather than this component, so the flag follows the
			// current singleton's running state.
			if (Instance.running)
			{
				shouldStart = true;
			}
		}

		private void FixedUpdate()
		{
			if (checkRigidbody && rb)
			{
				// Squared linear speed plus squared angular speed scaled down by a million. For
				// example, a velocity of (3,0,4) and an angular velocity of (0,0,1000) give 25 + 1
				// = 26. Both terms are non-negative, so any motion at all makes this positive.
				rbSpeed = rb.velocity.sqrMagnitude + rb.angularVelocity.sqrMagnitude/1000000f;

				if (rbSpeed > 0)
				{
					shouldStart = true;
				}
			}
		}

		private void Update()
		{
			if (checkRaycast)
			{
				// Outside detection, leftover hits are cleared once a frame later than the one
				// that recorded them begins.
				if (!detecting)
				{
					if (detections > 0 && lastDetectionFrame != Time.frameCount)
					{
						detections = 0;
					}
				}
				else if (!frameCounter.Equals(Time.frameCount))
				{
					if (raycastDelay == 0 || frameCounter % raycastDelay == 0)
					{
						// The strict comparison requires the hit to come from an earlier frame. A
						// hit found in frame N is therefore reported on a counted frame after N.
						if (detections > 0 && lastDetectionFrame < Time.frameCount)
						{
							Debug.LogWarning("Wall hack attempt detected on your device!");
							Instance.OnCheatingDetected();
						}
					}

					frameCounter++;
				}
			}
		}

		#endregion

		private void StartDetectionInternal(Action callback, Vector3 servicePosition, byte maxErrors)
		{
			// The fields and the callback are set before OnStartDetection's running check, so a
			// call on an already running detector still changes them.
			spawnPosition = servicePosition;
			maxFalsePositives = maxErrors;
			if (callback != null)
			{
				CheatDetected += callback;
			}
			OnStartDetection();
		}

		/// <summary>
		/// The setup order matters. Leftovers are removed before new objects with the same names
		/// exist. The quad and the render texture must exist before InitCamera assigns the texture.
		/// The colors are needed before CreateTextures writes them. The renderers must exist before
		/// DetectionRoutine reads them.
		/// </summary>
		protected override void OnStartDetection()
		{
			if (running)
			{
				return;
			}
			if (Application.platform == RuntimePlatform.WebGLPlayer)
			{
				throw new NotSupportedException("Wall Hack Detector is not supported on the WebGL!");
			}
			// Returns without setting running, so a later call tries the whole setup again.
			if (!InternalUtils.CanAccessCamera())
			{
				return;
			}
			Instance = this;
			RemoveLeftovers();
			CreateTestCube();
			CreateCameraQuad();
			CreateInputDetector();
			InitColors();
			CreateTextures();
			CreateRenderTexture();
			InitCamera();
			InitShader();
			InitRigidbody();
			InitCharacterController();
			ResetState();
			SceneManager.sceneLoaded += OnSceneLoaded;
			StartCoroutine(RenderRoutine());
			StartCoroutine(DetectionRoutine());
			gameObject.AddPreventDestruction();
			running = true;
		}

		/// <summary>
		/// Stops both coroutines and the scene hook but keeps the helper objects; those are removed
		/// only in OnDestroy.
		/// </summary>
		protected override void OnStopDetection()
		{
			SceneManager.sceneLoaded -= OnSceneLoaded;
			StopAllCoroutines();
			running = false;
		}

		protected override bool IsDetectionAllowed()
		{
			return true;
		}

		protected override void PerformCheck()
		{
			// Runs the same pass as Unity's Update, so this call also advances frameCounter.
			Update();
		}

		protected override void ResetDetection()
		{
			ResetState();
		}

		private void ResetState()
		{
			wireframeDetected = false;
			// Restores the false-positive allowance and re-reads this GameObject's Rigidbody and
			// CharacterController.
			falsePositivesLeft = maxFalsePositives;
			lastDetectionFrame = 0;
			detections = 0;
			rbSpeed = 0f;
			InitRigidbody();
			InitCharacterController();
			if (inputDetectorGameObject)
			{
				inputDetectorGameObject.SetActive(value: false);
				if (renderTexture != null)
				{
					// Random-write targets are cleared before binding the texture. The texture is
					// then filled with opaque black, and setting the target to null returns
					// rendering to the screen.
					Graphics.ClearRandomWriteTargets();
					Graphics.SetRenderTarget(renderTexture);
					GL.Clear(clearDepth: true, clearColor: true, new Color(0, 0, 0));
					Graphics.SetRenderTarget(null);
				}
			}
			// Dereferences renderTexture whenever the input object exists. OnStartDetection
			// satisfies this by calling CreateRenderTexture before ResetState.
			if (inputDetectorGameObject && !renderTexture.IsCreated())
			{
				renderTexture.Create();
			}
		}

		private IEnumerator DetectionRoutine()
		{
			// First waits until the cube and then the quad have been seen by some camera. After
			// that it checks every frame, and the first frame in which the quad is not visible
			// leads to a single report at the end of that frame, which ends the routine.
			while (!testCubeRenderer.isVisible) { yield return null; }
			while (!cameraQuadRenderer.isVisible) { yield return null; }
			yield return !testCubeRenderer.isVisible;
			while (true)
			{
				if (!cameraQuadRenderer.isVisible)
				{
					yield return waitForEndOfFrame;
					ReportCheat();
					yield break;
				}
				yield return null;
			}
		}

		private void ReportCheat()
		{
			List<DetectionResult> prepopulatedResult = GetPrepopulatedResult();
			// Assumes the base class's prepopulated list has at least three entries: slot 0 gets
			// the cube position, and slots 1 and 2 get the rigidbody's velocities when that check
			// is on.
			prepopulatedResult[0].value = testCube.transform.position;
			if (checkRigidbody && rb)
			{
				prepopulatedResult[1].value = rb.velocity;
				prepopulatedResult[2].value = rb.angularVelocity;
			}
			Instance.OnCheatingDetected(prepopulatedResult);
		}

		private void CreateTestCube()
		{
			// The helper objects go on the ignore-raycast layer. They are hidden from the
			// hierarchy only outside the editor, where they stay visible for inspection.
			testCube = new GameObject("ACTkWallHackTestCube")
			{
				layer = Constants.LAYER_IGNORE_RAYCAST
			};
			if (!Application.isEditor)
			{
				testCube.hideFlags = HideFlags.HideInHierarchy;
			}
			BoxCollider boxCollider = testCube.AddComponent<BoxCollider>();
			// The collider is disabled at once and then destroyed; Destroy takes effect at the end
			// of the frame.
			boxCollider.enabled = false;
			Destroy(boxCollider);
			testCubeRenderer = testCube.AddComponent<MeshRenderer>();
		}

		private void CreateCameraQuad()
		{
			cameraObject = new GameObject("ACTkWallHackCameraQuad")
			{
				layer = Constants.LAYER_IGNORE_RAYCAST
			};
			// The quad starts inactive, so it stays invisible until something activates it.
			cameraObject.SetActive(value: false);
			if (!Application.isEditor)
			{
				cameraObject.hideFlags = HideFlags.HideInHierarchy;
			}
			MeshFilter meshFilter = cameraObject.AddComponent<MeshFilter>();
			cameraQuadRenderer = cameraObject.AddComponent<MeshRenderer>();
			Mesh mesh = new Mesh { name = Constants.PluginNameShort + "CameraQuad" };
			Vector3[] vertices = new Vector3[4]
			{
			new Vector3(-1f, -1f, 0f),
			new Vector3(1f, 1f, 0f),
			new Vector3(1f, -1f, 0f),
			new Vector3(-1f, 1f, 0f)
			};
			// These make two triangles, (-1,-1),(1,1),(1,-1) and (-1,1),(1,1),(-1,-1), which share
			// the diagonal between vertices 0 and 1 and together cover the square from -1 to 1.
			// The UVs map each corner to the matching 0..1 corner.
			int[] triangles = new int[6] { 0, 1, 2, 3, 1, 0 };
			Vector2[] uv = new Vector2[4]
			{
			new Vector2(0f, 0f),
			new Vector2(1f, 1f),
			new Vector2(1f, 0f),
			new Vector2(0f, 1f)
			};
			mesh.vertices = vertices;
			mesh.triangles = triangles;
			mesh.uv = uv;
			meshFilter.sharedMesh = mesh;
			// Turning off shadows and light and reflection probes keeps scene lighting from
			// changing the quad's pixels.
			cameraQuadRenderer.shadowCastingMode = ShadowCastingMode.Off;
			cameraQuadRenderer.receiveShadows = false;
			cameraQuadRenderer.lightProbeUsage = LightProbeUsage.Off;
			cameraQuadRenderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
		}

		private void InitCamera()
		{
			cam = cameraObject.AddComponent<Camera>();
			SetupCamera();
		}

		private IEnumerator RenderRoutine()
		{
			// Runs once. After the first frame ends it hides the quad and waits one more frame. It
			// then replaces the render texture with one sized to the current screen and points the
			// camera at it.
			yield return new WaitForEndOfFrame();
			cameraObject.SetActive(value: false);
			yield return null;
			if (renderTexture != null)
			{
				RenderTexture.ReleaseTemporary(renderTexture);
			}
			// The third argument asks for a 32-bit depth buffer, the same request as in
			// CreateRenderTexture.
			renderTexture = RenderTexture.GetTemporary(Screen.width, Screen.height, 32);
			cam.targetTexture = renderTexture;
			if (inputDetectorGameObject && renderTexture != null)
			{
				inputDetectorGameObject.SetActive(value: false);
				// Deactivating and then reactivating the input object makes Unity run its disable
				// and enable callbacks again.
				inputDetectorGameObject.SetActive(value: true);
			}
		}

		private void CreateInputDetector()
		{
			inputDetectorGameObject = new GameObject("ACTkWallHackInputDetector")
			{
				layer = Constants.LAYER_IGNORE_RAYCAST
			};
			if (!Application.isEditor)
			{
				inputDetectorGameObject.hideFlags = HideFlags.HideAndDontSave;
			}
			inputDetectorGameObject.SetActive(value: false);
		}

		private void SetupCamera()
		{
			solidColor = default(Color);
			solidColor.r = (solidColor.g = (solidColor.b = (solidColor.a = 0f)));
			// With a culling mask of 0 the camera draws no layers and only clears to transparent
			// black. A depth of -100 orders it before cameras with a higher depth. The clip range
			// covers 10 to 15 units in front of it.
			cam.clearFlags = CameraClearFlags.SolidColor;
			cam.backgroundColor = solidColor;
			cam.renderingPath = RenderingPath.Forward;
			cam.allowHDR = false;
			cam.useOcclusionCulling = false;
			cam.allowMSAA = false;
			cam.cullingMask = 0;
			cam.depth = -100f;
			cam.farClipPlane = 15f;
			cam.nearClipPlane = 10f;
			cam.targetTexture = renderTexture;
		}

		private void InitColors()
		{
			// The two colors differ only in alpha: wireframeColor is opaque black, while
			// solidColor is all zero, transparent black.
			wireframeColor = default(Color);
			wireframeColor.r = (wireframeColor.g = (wireframeColor.b = 0f));
			wireframeColor.a = 1f;
			solidColor = default(Color);
			solidColor.r = (solidColor.g = (solidColor.b = (solidColor.a = 0f)));
		}

		private void CreateTextures()
		{
			// Both textures are 1×1 with point filtering and clamping, so sampling anywhere
			// returns the single pixel. Apply uploads that pixel to the GPU.
			solidTexture = new Texture2D(1, 1, TextureFormat.ARGB32, mipChain: false)
			{
				filterMode = FilterMode.Point,
				wrapMode = TextureWrapMode.Clamp
			};
			wireframeTexture = new Texture2D(1, 1, TextureFormat.ARGB32, mipChain: false)
			{
				filterMode = FilterMode.Point,
				wrapMode = TextureWrapMode.Clamp
			};
			solidTexture.SetPixel(0, 0, solidColor);
			solidTexture.Apply();
			wireframeTexture.SetPixel(0, 0, wireframeColor);
			wireframeTexture.Apply();
		}

		private void CreateRenderTexture()
		{
			renderTexture = RenderTexture.GetTemporary(Screen.width, Screen.height, 32);
		}

		private void UpdateRenderTextureSize()
		{
			// Reallocates only when the screen size changes, for example from 1920×1080 to
			// 1280×720. Equal sizes keep the current texture.
			if (renderTexture.width != Screen.width || renderTexture.height != Screen.height)
			{
				RenderTexture.ReleaseTemporary(renderTexture);
				renderTexture = RenderTexture.GetTemporary(Screen.width, Screen.height, 32);
			}
		}

		private void InitShader()
		{
			shader = Shader.Find(WireframeShaderName);
			quadMaterial = new Material(shader);
		}

		private void InitRigidbody()
		{
			// Looks only at the detector's own GameObject, so the rigidbody and controller checks
			// apply only when the detector is on the player object.
			rb = gameObject.GetComponent<Rigidbody>();
		}

		private void InitCharacterController()
		{
			cc = gameObject.GetComponent<CharacterController>();
			if (cc)
			{
				ccEnabled = (cc.enabled ? ((byte)1) : ((byte)0));
				ccIsTrigger = (cc.isTrigger ? ((byte)1) : ((byte)0));
				ccDetectCollisions = (cc.detectCollisions ? ((byte)1) : ((byte)0));
			}
		}

		private void RemoveLeftovers()
		{
			// A leading slash makes Find match only root-level objects with that exact name.
			// DestroyImmediate removes a match at once, before the new object with the same name
			// is created.
			GameObject leftover = GameObject.Find("/ACTkWallHackCameraQuad");
			if (leftover != null)
			{
				Debug.LogError("Wall Hack Detector: DestroyImmediate found camera quad and these leftovers will break the RenderTextures! Only one instance of Wall Hack Detector cheat protection should run concurrently.");
				DestroyImmediate(leftover);
			}
			leftover = GameObject.Find("/ACTkWallHackTestCube");
			if (leftover != null)
			{
				Debug.LogError("Wall Hack Detector: DestroyImmediate found test cube! Only one instance of Wall Hack Detector cheat protection should run concurrently.");
				DestroyImmediate(leftover);
			}
			leftover = GameObject.Find("/ACTkWallHackInputDetector");
			if (leftover != null)
			{
				Debug.LogError("Wall Hack Detector: DestroyImmediate found input detector! Only one instance of Wall Hack Detector cheat protection should run concurrently.");
				DestroyImmediate(leftover);
			}
		}

		private bool IsCheatDetected()
		{
			if (checkWireframe || checkRaycast)
			{
				// Nothing is compared until slot 1 of CachedData holds a pixel array. In the
				// editor each pass stores its texture in slot 3 and its pixels in slot 1, so the
				// next pass compares against them.
				Color32[] cachedPixels = CachedData.Get<Color32[]>(1);
				if (cachedPixels != null && (checkWireframe || testCube != null))
				{
					renderTexture.wrapMode = TextureWrapMode.Clamp;
					renderTexture.filterMode = FilterMode.Point;
					RenderTexture.active = renderTexture;
					Texture2D tex = CachedData.Get<Texture2D>(3);
					if (tex == null)
					{
						if (renderTexture == null)
						{
							throw new Exception("Wall Hack Detector: Render texture should be set here!");
						}
						// Built at the render texture's current size. ReadPixels then copies the
						// whole active texture into it from the bottom-left corner.
						tex = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.ARGB32, mipChain: true);
						tex.wrapMode = TextureWrapMode.Clamp;
						tex.filterMode = FilterMode.Point;
					}
					tex.ReadPixels(new Rect(0f, 0f, renderTexture.width, renderTexture.height), 0, 0);
					RenderTexture.active = null;
					tex.GetRawTextureData();
					Color32[] pixels;
					if (Application.isEditor)
					{
						pixels = tex.GetPixels32();
						CachedData.Store(3, tex);
						CachedData.Store(1, pixels);
					}
					else
					{
						tex.GetRawTextureData();
						pixels = tex.GetPixels32();
					}
					if (checkWireframe)
					{
						// Assumes the cached array is at least as long as the current one, which
						// holds only while the texture size is unchanged. Any channel off by more
						// than 1 counts as a hit.
						for (int i = 0; i < pixels.Length; i++)
						{
							if (ColorsDiffer(pixels[i], cachedPixels[i], 1))
							{
								return true;
							}
						}
					}
					if (checkRaycast && testCube != null)
					{
						Vector3 position = testCube.transform.position;
						Vector2[] cubeCorners = CachedData.Get<Vector2[]>(2);
						// The corners of the cube's near face (z - 0.5) are projected once from
						// the cube's position at that moment and reused from slot 2 afterwards.
						if (cubeCorners == null)
						{
							cubeCorners = new Vector2[4];
							cubeCorners[0] = cam.WorldToViewportPoint(new Vector3(position.x - 0.5f, position.y - 0.5f, position.z - 0.5f));
							cubeCorners[1] = cam.WorldToViewportPoint(new Vector3(position.x + 0.5f, position.y + 0.5f, position.z - 0.5f));
							cubeCorners[2] = cam.WorldToViewportPoint(new Vector3(position.x - 0.5f, position.y + 0.5f, position.z - 0.5f));
							cubeCorners[3] = cam.WorldToViewportPoint(new Vector3(position.x + 0.5f, position.y - 0.5f, position.z - 0.5f));
							CachedData.Store(2, cubeCorners);
						}
						// Viewport coordinates scale to pixels. On a 1920×1080 texture, a corner
						// at (0.5, 0.25) samples pixel (960, 270). Each corner whose color equals
						// Color.cyan adds 1, giving a total from 0 to 4.
						detections = (tex.GetPixel((int)(cubeCorners[0].x * renderTexture.width), (int)(cubeCorners[0].y * renderTexture.height)) == Color.cyan) ? 1 : 0;
						detections += ((tex.GetPixel((int)(cubeCorners[1].x * renderTexture.width), (int)(cubeCorners[1].y * renderTexture.height)) == Color.cyan) ? 1 : 0);
						detections += ((tex.GetPixel((int)(cubeCorners[2].x * renderTexture.width), (int)(cubeCorners[2].y * renderTexture.height)) == Color.cyan) ? 1 : 0);
						detections += ((tex.GetPixel((int)(cubeCorners[3].x * renderTexture.width), (int)(cubeCorners[3].y * renderTexture.height)) == Color.cyan) ? 1 : 0);
						if (detections > 0)
						{
							lastDetectionFrame = Time.frameCount;
							return true;
						}
					}
				}
			}
			return false;
		}

		private static Color32 GetRandomCachedPixel()
		{
			Color32[] cachedPixels = CachedData.Get<Color32[]>(1);
			// The int overload of Random.Range excludes its upper bound, so the index stays within
			// 0 to Length - 1.
			return cachedPixels[UnityEngine.Random.Range(0, cachedPixels.Length)];
		}

		/// <summary>
		/// Alpha is ignored, and a difference equal to the tolerance still counts as a match. With
		/// a tolerance of 1, (10,20,30) against (11,20,33) passes red at 1 and green at 0 but fails
		/// blue at 3, so the result is true.
		/// </summary>
		private static bool ColorsDiffer(Color32 current, Color32 cached, int tolerance)
		{
			if (Math.Abs(current.r - cached.r) > tolerance)
			{
				return true;
			}
			if (Math.Abs(current.g - cached.g) > tolerance)
			{
				return true;
			}
			if (Math.Abs(current.b - cached.b) > tolerance)
			{
				return true;
			}
			return false;
		}
	}
}
