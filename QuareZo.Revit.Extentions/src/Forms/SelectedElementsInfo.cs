/*
 * Records where one Revit element sits: its id, insertion point and host, plus optional facing and
 * hand orientation vectors and a rotation value. Every value is held in a field and exposed
 * through a read-write property without checks.
 */
using Autodesk.Revit.DB;

namespace QuareZo.Revit.Extentions.Forms
{
    public class SelectedElementsInfo
    {
        #region Private Fields

        private ElementId _id;
        private XYZ _insertionPoint;
        private Element _host;
        private XYZ _facingOrientation;
        private XYZ _handOrientation;
        private double _rotation;

        #endregion

        #region Public Constructors

        // Конструктор
        public SelectedElementsInfo(ElementId id, XYZ insertionPoint, Element host)
        {
            // This constructor leaves both orientation vectors null and Rotation at 0, so callers
            // using it must not read those as real orientation data.
            _id = id;
            _insertionPoint = insertionPoint;
            _host = host;
        }

        /// <summary>
        /// Argument order is facing, rotation, then handOrientation, which differs from the order
        /// of the properties below.
        /// </summary>
        public SelectedElementsInfo(ElementId id, XYZ insertionPoint, Element host, XYZ facing, double rotation, XYZ handOrientation)
        {
            _id = id;
            _insertionPoint = insertionPoint;
            _host = host;
            _facingOrientation = facing;
            _rotation = rotation;
            _handOrientation = handOrientation;
        }

        #endregion

        #region Public Properties

        public XYZ HandOrientation { get => _handOrientation; set => _handOrientation = value; }
        public XYZ FacingOrientation { get => _facingOrientation; set => _facingOrientation = value; }
        public double Rotation { get => _rotation; set => _rotation = value; }
        public Element Host { get => _host; set => _host = value; }
        public XYZ InsertionPoint { get => _insertionPoint; set => _insertionPoint = value; }
        public ElementId Id { get => _id; set => _id = value; }

        #endregion
    }
}
