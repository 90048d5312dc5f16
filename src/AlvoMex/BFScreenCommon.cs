/*
 * Drives a pair of screen meshes that show video. SetScreenMesh attaches the left and right
 * MeshFilters, and SetTexture puts one texture on both. SetPlayMode chooses which part of the
 * frame each mesh samples and which layer it sits on. FlipByAngle scales and rotates both meshes
 * so the frame fits inside MaxSize at the current angle. Mode, angle and the default texture are
 * kept in fields so each call can reapply the others' state, and SetPlayMode ends in Resize, which
 * ends in FlipByAngle. SetScreenMesh must run before the other calls, because they dereference the
 * meshes.
 */
using UnityEngine;

namespace AlvoMex{
	public class BFScreenCommon : IBFScreen {
		
		public Texture splash;
		/// <summary>
		/// Largest local scale the meshes get: FlipByAngle fits the video's aspect ratio inside
		/// this 1440 by 780 box, whose ratio is about 1.846.
		/// </summary>
		private static Vector3 MaxSize = new Vector3 (1440.0f, 780.0f, 1.0f);
		
		/// <summary>
		/// Rotation in degrees: Flip adds 90, and FlipByAngle turns any value of 360 or more back
		/// into 0.
		/// </summary>
		public int m_Rotator;
		private MeshFilter m_LeftMesh;
		private MeshFilter m_RightMesh;
		
		private Video3DType _Is3D;

		/// <summary>
		/// Texture the left mesh carried when SetScreenMesh received it; SetTexture puts it back
		/// whenever it is given Texture2D.blackTexture.
		/// </summary>
		private Texture2D m_defaultTex = null;
		// Use this for initialization
		void Awake () {
            m_Rotator = 0;
			
		}
		
		private void OnDisable()
		{
			//屏幕设置为保存上次的大小和角度
		}
		
		/// <summary>
		/// setscreen
		/// </summary>
        /// <param name="leftMesh">leftmesh</param>
        /// <param name="rightMesh">rightmesh</param>
		public override void SetScreenMesh(MeshFilter leftMesh, MeshFilter rightMesh)
		{
			m_Rotator = 0;

			// The old left mesh's texture is read before the fields are replaced, so the picture
			// carries over to the new meshes; with no previous mesh tx stays null and SetTexture
			// does nothing.
			Texture2D tx = null;
			if(m_LeftMesh != null)
				tx = m_LeftMesh.gameObject.GetComponent<Renderer>().material.mainTexture as Texture2D;
			
			this.m_LeftMesh = leftMesh;
			this.m_RightMesh = rightMesh;

			if(m_LeftMesh != null)
				m_defaultTex = m_LeftMesh.gameObject.GetComponent<Renderer>().material.mainTexture as Texture2D;
			
			SetTexture(tx);
			// Reapplies the stored 3D mode and the reset angle of 0 to the new meshes.
			SetPlayMode(_Is3D);
			FlipByAngle(m_Rotator);
		}

		public override GameObject GetLeftScrren()
		{
			return m_LeftMesh.gameObject;
		}
		
		public override GameObject GetRightScrren()
		{
			return m_RightMesh.gameObject;
		}
		
		public override int GetScreenRotator()
		{
			return m_Rotator;
		}
		
		public override void SetTexture(Texture tx)
		{
			// A null texture leaves the meshes untouched.
			if(tx == null)
				return;
			// BraneTroManager.UnLoad sends blackTexture, which is swapped here for the default
			// texture captured in SetScreenMesh.
			if(tx == Texture2D.blackTexture)
				tx = m_defaultTex;
			
			BraneTroCommon.Log("out screen SetTexture");
			
			base.SetTexture(tx);
			if(m_LeftMesh != null && m_RightMesh != null)
			{
				m_LeftMesh.gameObject.GetComponent<Renderer>().material.mainTexture = tx;
				m_RightMesh.gameObject.GetComponent<Renderer>().material.mainTexture = tx;
			}
		}
		
		/// <summary>
		/// out source set 3d type
		/// </summary>
		/// <param name="v3dType">video 3dtype.</param>
		public override void SetPlayMode (Video3DType v3dType)
		{			
			_Is3D = v3dType;
			
			// Side by side: the right mesh gets _ULeft 0 and _URight 0.5, the left mesh 0.5 and 1.
			// Each mesh goes on its own layer, and the right mesh is shown.
			if (_Is3D == Video3DType.VideoLR3D) {
				
				string layerNameLeft = "layer_left";
				string layerNameRight = "layer_right";
				MeshRenderer mr = m_RightMesh.gameObject.GetComponent ("MeshRenderer") as MeshRenderer;
				mr.material.SetFloat("_ULeft", 0f);
				mr.material.SetFloat("_URight", 0.5f);
				mr.material.SetFloat("_VBottom", 0f);
				mr.material.SetFloat("_VTop", 1f);

				mr = m_LeftMesh.GetComponent ("MeshRenderer") as MeshRenderer;
				mr.material.SetFloat("_ULeft", 0.5f);
				mr.material.SetFloat("_URight", 1f);
				mr.material.SetFloat("_VBottom", 0f);
				mr.material.SetFloat("_VTop", 1f);

				m_RightMesh.gameObject.layer = LayerMask.NameToLayer (layerNameRight);
				m_LeftMesh.gameObject.layer = LayerMask.NameToLayer (layerNameLeft);
				m_RightMesh.gameObject.SetActive (true);

			} else if (_Is3D == Video3DType.VideoUD3D) {
				
				// Top and bottom: both meshes span U 0 to 1, the right mesh gets V 0.5 to 1 and
				// the left mesh V 0 to 0.5.
				string layerNameLeft = "layer_left";
				string layerNameRight = "layer_right";

				MeshRenderer mr = m_RightMesh.gameObject.GetComponent ("MeshRenderer") as MeshRenderer;
				mr.material.SetFloat("_ULeft", 0f);
				mr.material.SetFloat("_URight", 1f);
				mr.material.SetFloat("_VBottom", 0.5f);
				mr.material.SetFloat("_VTop", 1f);
				mr = m_LeftMesh.GetComponent ("MeshRenderer") as MeshRenderer;
				mr.material.SetFloat("_ULeft", 0f);
				mr.material.SetFloat("_URight", 1f);
				mr.material.SetFloat("_VBottom", 0f);
				mr.material.SetFloat("_VTop", 0.5f);
							
				m_LeftMesh.gameObject.layer = LayerMask.NameToLayer (layerNameLeft);
				m_RightMesh.gameObject.layer = LayerMask.NameToLayer (layerNameRight);
				m_RightMesh.gameObject.SetActive (true);

			} else {
				
				// Any other mode: both meshes show the full 0 to 1 range on the Default layer, and
				// the right mesh is hidden.
				string layerNameDefault = "Default";
				MeshRenderer mr = m_LeftMesh.gameObject.GetComponent ("MeshRenderer") as MeshRenderer;
				mr.material.SetFloat("_ULeft", 0f);
				mr.material.SetFloat("_URight", 1f);
				mr.material.SetFloat("_VBottom", 0f);
				mr.material.SetFloat("_VTop", 1f);
					
				mr = m_RightMesh.gameObject.GetComponent ("MeshRenderer") as MeshRenderer;
				mr.material.SetFloat("_ULeft", 0f);
				mr.material.SetFloat("_URight", 1f);
				mr.material.SetFloat("_VBottom", 0f);
				mr.material.SetFloat("_VTop", 1f);

				m_LeftMesh.gameObject.layer = LayerMask.NameToLayer (layerNameDefault);
				m_RightMesh.gameObject.layer = LayerMask.NameToLayer (layerNameDefault);
				m_RightMesh.gameObject.SetActive (false);
			}
			// Recomputes scale for the new mode, since the side-by-side branch of FlipByAngle can
			// halve the width; Resize skips this when a size is zero or _AutoResize is off.
			Resize (ScreenWidth, ScreenHeight);
		}
		
		public override void Resize(int width, int height)
		{
			// Zero sizes or a disabled _AutoResize leave the stored size and the mesh transforms
			// unchanged.
			if(width == 0 || height == 0 || !this._AutoResize)
				return;
			
			this.ScreenWidth = width;
			this.ScreenHeight = height;
			
			//修复旋转后窗口大小变化会导致旋转角度变化
			FlipByAngle(m_Rotator);
		}
		
		
		public override void Flip()
		{
			// Does nothing until a nonzero screen size is known.
			if(this.ScreenWidth == 0 || this.ScreenHeight == 0)
				return;
			m_Rotator += 90;
			FlipByAngle (m_Rotator);
		}
		
		
		public override void FlipByAngle(int angle)
		{
			if(this.ScreenWidth == 0 || this.ScreenHeight == 0)
				return;
			
			m_Rotator = angle;
			// Only values of 360 or more wrap, and they wrap to 0, so 450 becomes 0 rather than
			// 90; negative angles are kept as given.
			if(m_Rotator >= 360)
				m_Rotator = 0;
			
			int pieceWidth = this.ScreenWidth;
			int pieceHeight = this.ScreenHeight;
			if(_Is3D == Video3DType.VideoLR3D)
			{
				float modeRatio = (float)pieceWidth / (float)pieceHeight;
				BraneTroCommon.Log ("**********3d width "+pieceWidth+ "height "+pieceHeight+"fffff "+modeRatio);
				// Example: a 3840 by 1080 side-by-side frame gives 3.56, so each eye's width
				// becomes 1920; below 2.5 the width is left whole.
				if(modeRatio >= 2.5f)//lr3d will be 5.0,arbitrarily divided into two, except borders
					pieceWidth = pieceWidth / 2;
			}
			//stands for, the height of the width of small image into the screen
			bool isBig = false;
			
			// At 90 or 270 degrees width and height swap, so the ratio describes the frame as it
			// will stand after rotation.
			if(m_Rotator == 90 || m_Rotator == 270)
			{
				int temp = pieceWidth;
				pieceWidth = pieceHeight;
				pieceHeight = temp;
				
				isBig = true;
			}
			
			float videoRatio = (float)pieceWidth / (float)pieceHeight;//video width height to ratio
			Vector3 adjustSize = MaxSize; //will be maxsize original ratio adjustment, but still reserve the width and height

			float screenRatio = MaxSize.x / MaxSize.y;//simple ratio
			// Example, 1920 by 1080 at angle 0: videoRatio 1.778 is below 1.846, so y is 780 and x
			// is 780 × 1.778 = 1386.7. At 90 degrees the ratio is 0.5625, giving x 780 and y 780 ×
			// 0.5625 = 438.75 before the turn.
			if(videoRatio > screenRatio)
			{
				if(isBig)
				{
					adjustSize.y = MaxSize.x;
					//近似宽高，视频可能不会全屏
					adjustSize.x = adjustSize.x /  videoRatio;
				}
				else
				{
					adjustSize.x = MaxSize.x;
					//视频记录的宽高动态来调整y
					adjustSize.y = adjustSize.x /  videoRatio;
				}
			}
			else
			{
				if(isBig)
				{
					adjustSize.x = MaxSize.y;
					adjustSize.y = adjustSize.y * videoRatio;
				}
				else
				{
					adjustSize.y = MaxSize.y;
					adjustSize.x = adjustSize.y * videoRatio;
				}
			}
			
			// Both meshes get the same scale and a Z rotation of 180 minus the angle, so angle 0
			// gives 180 and angle 90 gives 90.
			float rotateZ = 180 - m_Rotator;
			Transform trans = m_LeftMesh.GetComponent<Transform>();
			trans.localScale = adjustSize;
			trans.localEulerAngles = new Vector3(0,0,rotateZ);
			
			trans = m_RightMesh.GetComponent<Transform>();
			trans.localScale = adjustSize;
			trans.localEulerAngles = new Vector3(0,0,rotateZ);
		}
	}

}
