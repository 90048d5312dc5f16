/*
 * Puts a video texture on one or two meshes, one per eye, and sets which part of the texture each
 * shows. It sets only the shader bounds _ULeft, _URight, _VBottom and _VTop, with no texture
 * scale, offset, rotation or fitting. The stereo layout comes from PlayViewDataController's
 * current VideoParameter when there is one, and otherwise from the value passed in. SetScreenMesh
 * stores the meshes, then reapplies texture and layout. Sphere creation is requested by a
 * notification sent through App.Notifier.
 */
using DorvaRo;
using UnityEngine;

namespace AlvoMex
{
    public class BFScreenPanomara : IBFScreen {
		
        public MeshFilter _leftMesh = null;
        public MeshFilter _rightMesh = null;
        /// <summary>
        /// Layout to reapply when the meshes change. SetPlayMode may replace it with the layout
        /// from VideoParameter.
        /// </summary>
        private Video3DType _Is3D = Video3DType.VideoLR3D;
		
        #region IBFScreen implementation
		
        public override void SetScreenMesh(MeshFilter leftMesh,MeshFilter rightMesh)
        {
            // The texture is read from the incoming meshes; when both are given, the right mesh's
            // texture wins because it is checked second. If neither has one, SetTexture does
            // nothing.
            Texture2D tex = null;
            if (leftMesh != null)
            {
                tex = leftMesh.gameObject.GetComponent<Renderer>().material.mainTexture as Texture2D;
            }
            if (rightMesh != null)
            {
                tex = rightMesh.gameObject.GetComponent<Renderer>().material.mainTexture as Texture2D;
            }
            
            _leftMesh = leftMesh;
            _rightMesh = rightMesh;
            
            SetTexture(tex);
            // Stereo layouts need both meshes, since they use them without checks; the flat layout
            // works without a right mesh.
            SetPlayMode( _Is3D);

        }

        /// <summary>
        /// This takes two arguments, so it overloads rather than overrides the base method. It only
        /// posts the PanoramaVideoPlayCreateSphere notification with both enums as integers.
        /// </summary>
        public void SetVideoModelType(Video3DType video3DType,VideoModelType videoModelType)
        {
            App.Notifier.SendNotification ("PanoramaVideoPlayCreateSphere", (int)video3DType, (int)videoModelType);
        }
		
        public override void SetTexture(Texture tx)
        {
            if (tx == null)
            {
                return;
            }
            BraneTroCommon.Log("panomara SetTexture");
            base.SetTexture(tx);
			
            // Each mesh is checked and updated separately, so one mesh is enough.
            if (_leftMesh != null)
            {
                _leftMesh.gameObject.GetComponent<Renderer>().material.mainTexture = tx;
            }
            if(_rightMesh != null)
            {
                _rightMesh.gameObject.GetComponent<Renderer>().material.mainTexture = tx;
            }


        }
		
        public override void SetPlayMode(Video3DType v3dType)
        {
            // A non-null VideoParameter overrides the argument, so the layout passed here has no
            // effect while one is set.
            if (Singleton<PlayViewDataController>.Instance.VideoParameter != null) {
                _Is3D = Singleton<PlayViewDataController>.Instance.VideoParameter.Video3DType;
            } else {
                _Is3D = v3dType;
            }
            
            // Side-by-side: the right mesh shows u 0 to 0.5 and the left mesh shows u 0.5 to 1,
            // each at full height and on its own layer.
            if (_Is3D == Video3DType.VideoLR3D)
            {
                string leftName = "layer_left";
                string rightName = "layer_right";

                MeshRenderer render = _rightMesh.gameObject.GetComponent<MeshRenderer>();
                render.material.SetFloat("_ULeft", 0f);
                render.material.SetFloat("_URight", 0.5f);
                render.material.SetFloat("_VBottom", 0f);
                render.material.SetFloat("_VTop", 1f);
                
                render = _leftMesh.GetComponent<MeshRenderer>();
                render.material.SetFloat("_ULeft", 0.5f);
                render.material.SetFloat("_URight", 1f);
                render.material.SetFloat("_VBottom", 0f);
                render.material.SetFloat("_VTop", 1f);
                _rightMesh.gameObject.layer = LayerMask.NameToLayer(rightName);
                _leftMesh.gameObject.layer = LayerMask.NameToLayer(leftName);

                
                _rightMesh.gameObject.SetActive(true);
            }
            else if (_Is3D == Video3DType.VideoUD3D)
            {
                // Top-bottom: the right mesh shows v 0.5 to 1 and the left mesh shows v 0 to 0.5,
                // each across the full width.
                string leftName = "layer_left";
                string rightName = "layer_right";
                
                MeshRenderer render = _rightMesh.gameObject.GetComponent<MeshRenderer>();
                render.material.SetFloat("_ULeft", 0f);
                render.material.SetFloat("_URight", 1f);
                render.material.SetFloat("_VBottom", 0.5f);
                render.material.SetFloat("_VTop", 1f);

                render = _leftMesh.GetComponent<MeshRenderer>();
                render.material.SetFloat("_ULeft", 0f);
                render.material.SetFloat("_URight", 1f);
                render.material.SetFloat("_VBottom", 0f);
                render.material.SetFloat("_VTop", 0.5f);
                _leftMesh.gameObject.layer = LayerMask.NameToLayer(leftName);
                _rightMesh.gameObject.layer = LayerMask.NameToLayer(rightName);
                
                _rightMesh.gameObject.SetActive(true);
                
                
            }
            else if (_Is3D == Video3DType.Video2D)
            {
                // Flat: the left mesh shows the whole texture on the Default layer. The right mesh
                // is optional here, since Unity's object test treats a missing or destroyed mesh
                // as false. Layouts other than these three change only _Is3D.
                string leftName = "Default";

                MeshRenderer render = _leftMesh.gameObject.GetComponent<MeshRenderer>();
                render.material.SetFloat("_ULeft", 0f);
                render.material.SetFloat("_URight", 1f);
                render.material.SetFloat("_VBottom", 0f);
                render.material.SetFloat("_VTop", 1f);

                if (_rightMesh) {
					render = _rightMesh.gameObject.GetComponent<MeshRenderer>();
					render.material.SetFloat("_ULeft", 0f);
					render.material.SetFloat("_URight", 1f);
					render.material.SetFloat("_VBottom", 0f);
					render.material.SetFloat("_VTop", 1f);
					_rightMesh.gameObject.layer = LayerMask.NameToLayer(leftName);
					_rightMesh.gameObject.SetActive(false);
				}

                _leftMesh.gameObject.layer = LayerMask.NameToLayer(leftName);
            }
            
			
            
        }
		
		
		
        #endregion
		
    }
}
