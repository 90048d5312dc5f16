/*
 * Reads a tour description from an XML file into plain objects and finds includes, scenes and
 * hotspots in it by name. The root bftour holds include and scene lists and one style, and each
 * scene holds an image and a hotspot list. SerializerBftour reads from the static xmlFilePath,
 * which must be set first. xmlDeserializeToClass sets it to tourconf.xml under StreamingAssets in
 * Start and deserializes straight away.
 */
using UnityEngine;
using System.Xml;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using xmlc;

namespace xmlc
{
    public class XMLClass : MonoBehaviour
    {
        /// <summary>
        /// Shared by every XMLClass; an empty path makes the FileStream constructor throw.
        /// </summary>
        [HideInInspector]
        public static string xmlFilePath = string.Empty;

        public bftour _Bftour;

        public bftour SerializerBftour()

        {
            bftour mBFTour = null;
            XmlSerializer mSerializer = new XmlSerializer(typeof(bftour));
            // The using blocks dispose of both the stream and the reader, even when deserializing
            // throws.
            using (FileStream mFileStream = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read))
            {
                using (XmlReader mReader = XmlReader.Create(mFileStream))
                {
                    // A file whose root element is not bftour in no namespace makes Deserialize
                    // throw InvalidOperationException.
                    mBFTour = (bftour)mSerializer.Deserialize(mReader);
                }
            }
            return mBFTour;
        }

        public bftourInclude GetSInclude(bftour m_bftour, string makeName)
        {
            if (m_bftour == null)
            {
                return null;
            }

            // Matches case-sensitively and returns the first include with that name, or null if
            // there is none; "Main" does not match "main".
            var mObject = m_bftour.include.Where(n => n.name == makeName).FirstOrDefault();
            if (mObject != null)
            {
                return mObject;
            }
            return null;
        }

        public bftourScene GetSence(bftour m_bftour, string makeName)
        {
            if (m_bftour == null)
            {
                return null;
            }

            // Same rule as for includes, applied to the scene list.
            var mObject = m_bftour.scene.Where(n => n.name == makeName).FirstOrDefault();
            if (mObject != null)
            {
                return mObject;
            }
            return null;
        }

        /// <summary>
        /// Looks in every scene's hotspots and returns the first match on duplicate names.
        /// </summary>
        public bftourSceneHotspot GetSceneHotspot(bftour m_bftour, string makeName)
        {
            if (m_bftour == null)
            {
                return null;
            }

            // Scenes without a hotspot array count as empty. Hotspots are searched in scene order
            // and then in file order: scene A with h1 and h2 and scene B with h3 give h1, h2, h3.
            var mObject = m_bftour.scene.SelectMany(n => n.hotspot ?? new bftourSceneHotspot[0]).Where(n => n.name == makeName).FirstOrDefault();
            if (mObject != null)
            {
                return mObject;
            }
            return null;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Serializable()]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public partial class bftour
    {

        /// <summary>
        /// There is no wrapper element: each &lt;include&gt; sits directly under the root and fills
        /// one array entry, in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("include")]
        public bftourInclude[] include;

        /// <summary>
        /// Read from a single &lt;style&gt; child; it stays null if absent.
        /// </summary>
        public bftourStyle style;

        [System.Xml.Serialization.XmlElementAttribute("scene")]
        public bftourScene[] scene;

        /// <summary>
        /// Must be an integer from 0 to 255, otherwise Deserialize throws
        /// InvalidOperationException.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte version;

        /// <summary>
        /// The other attributes are kept as raw text, and a missing attribute leaves its field
        /// null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string title;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string onstart;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string size;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string is_payment;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string payment;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string logourl;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bigimages;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string describe;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type;
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class bftourInclude
    {

        /// <summary>
        /// The name GetSInclude matches against.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name;
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class bftourStyle
    {

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string width;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string height;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fontsize;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bold;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string align;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string url;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bgcolor;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string alpha;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string coordinate;
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class bftourScene
    {

        public bftourSceneImage image;

        /// <summary>
        /// Each &lt;hotspot&gt; inside a &lt;scene&gt; becomes one entry; GetSceneHotspot treats a
        /// null array as empty.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("hotspot")]
        public bftourSceneHotspot[] hotspot;

        /// <summary>
        /// The name GetSence matches against.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string title;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string onstart;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string thumburl;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string view;
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class bftourSceneImage
    {

        /// <summary>
        /// Read from &lt;cube&gt; and &lt;sphere&gt; children; whichever is absent stays null.
        /// </summary>
        public bftourSceneImageCube cube;

        public bftourSceneImageSphere sphere;

        /// <summary>
        /// Kept as raw text alongside the cube and sphere children.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type;
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class bftourSceneImageCube
    {

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string url;
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class bftourSceneImageSphere
    {

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string url;
    }

    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class bftourSceneHotspot
    {

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string position;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string url;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string hoverurl;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string onclick;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string onhover;
    }

}

public class xmlDeserializeToClass : MonoBehaviour
{

    XMLClass m_xml = new XMLClass();
    /// <summary>
    /// Holds an empty tour until Start replaces it with the deserialized one.
    /// </summary>
    public xmlc.bftour m_bftour = new xmlc.bftour();

    void Start()
    {
        XMLClass.xmlFilePath = Application.streamingAssetsPath + "/tourconf.xml";
        // Any read or parse failure throws here, out of Start, and leaves the empty tour in place.
        m_bftour = m_xml.SerializerBftour();
    }

    public static void xmlDeserialize()
    {

    }
}
