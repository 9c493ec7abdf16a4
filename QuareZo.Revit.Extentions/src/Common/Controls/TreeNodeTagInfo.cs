/*
 * Holds the Revit category, family and type ids and a preview bitmap for one tree node. Either
 * constructor fills the fields, and any of them can be reassigned later through the properties.
 */
using Autodesk.Revit.DB;
 using System.Windows;
 using System.Drawing;
 namespace QuareZo.Revit.Extentions.Common.Controls;

 public class TreeNodeTagInfo
 {
     private ElementId _categoryId;
     private Bitmap _previewImage;
     private ElementId _typeId;
     private ElementId _familyId;
     /// <summary>
     /// Neither constructor sets this, so it starts false even when the image passed in is null.
     /// </summary>
     public bool NoImage { get; set; }

     /// <summary>
     /// The family id is left null here, so FamilyId reads null until it is assigned.
     /// </summary>
     public TreeNodeTagInfo(ElementId catId, ElementId typeId, Bitmap image)
     {
         _categoryId = catId;
         _typeId = typeId;
         _previewImage = image;
     }

     public TreeNodeTagInfo(ElementId catId, ElementId famId, ElementId typeId,
         Bitmap image)
     {
         _categoryId = catId;
         _typeId = typeId;
         _familyId = famId;
         _previewImage = image;
     }

     public ElementId TypeId
     {
         get => _typeId;
         set => _typeId = value;
     }

     public ElementId FamilyId
     {
         get => _familyId;
         set => _familyId = value;
     }

     public Bitmap PreviewImage
     {
         get => _previewImage;
         set => _previewImage = value;
     }

     public ElementId CategoryId
     {
         get => _categoryId;
         set => _categoryId = value;
     }
 }
