// Stand-in for Revit's database API (Autodesk.Revit.DB): an in-memory document that tests and the
// example fill, with the members that the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ElementId : IEquatable<ElementId>
    {
        public static readonly ElementId InvalidElementId = new ElementId(-1L);

        public ElementId(long value) { Value = value; }

        public long Value { get; }

        public bool Equals(ElementId other) => other is not null && other.Value == Value;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => Value.GetHashCode();
        public override string ToString() => Value.ToString();
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
    }

    public class Reference
    {
        public Reference(Element element) { ElementId = element.Id; }
        public ElementId ElementId { get; }
    }

    public class ElementSet
    {
    }

    public class CategorySet
    {
    }

    public class Category
    {
        public Category(long id, string name) { Id = new ElementId(id); Name = name; }
        public ElementId Id { get; }
        public string Name { get; }
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    /// <summary>The model: every element made with it is kept, under the next free id.</summary>
    public class Document
    {
        private readonly List<Element> _elements = new List<Element>();
        private long _nextId = 100000;

        public Document(string title = "Project1") { Title = title; }

        public string Title { get; }
        public bool IsModifiable { get; internal set; }
        internal TransactionGroup OpenGroup { get; set; }
        internal IEnumerable<Element> Elements => _elements;

        internal ElementId Add(Element element)
        {
            _elements.Add(element);
            return new ElementId(_nextId++);
        }

        public Element GetElement(ElementId id) => _elements.FirstOrDefault(e => e.Id == id);
        public Element GetElement(Reference reference) => GetElement(reference.ElementId);
    }

    public class Element
    {
        public Element(Document document, Category category = null, string name = "")
        {
            Document = document;
            Category = category;
            Name = name;
            // No open transaction is needed to make an element here, unlike Revit, which refuses
            // to create elements outside one.
            Id = document.Add(this);
            // A fresh random GUID for each object, not Revit's stable form, which joins a GUID
            // with the element id in hex.
            UniqueId = Guid.NewGuid().ToString();
        }

        public Document Document { get; }
        public ElementId Id { get; }
        public string UniqueId { get; }
        public virtual string Name { get; set; }
        public virtual Category Category { get; }
        public virtual ElementId GetTypeId() => ElementId.InvalidElementId;
    }

    public class ElementType : Element
    {
        public ElementType(Document document, Category category, string name) : base(document, category, name) { }

        /// <summary>The type's preview, or null when the model holds none (as Revit answers).</summary>
        public Bitmap PreviewImage { get; set; }
        public Bitmap GetPreviewImage(Size size) => PreviewImage == null ? null : new Bitmap(PreviewImage, size);
    }

    public class Family : Element
    {
        public Family(Document document, Category familyCategory, string name) : base(document, null, name)
        {
            FamilyCategory = familyCategory;
        }

        public Category FamilyCategory { get; }
    }

    public class FamilySymbol : ElementType
    {
        public FamilySymbol(Document document, Family family, string name) : base(document, family.FamilyCategory, name)
        {
            Family = family;
        }

        public Family Family { get; }
    }

    public class FamilyInstance : Element
    {
        public FamilyInstance(Document document, FamilySymbol symbol, string name = null)
            : base(document, symbol.Category, name ?? symbol.Name)
        {
            Symbol = symbol;
        }

        public FamilySymbol Symbol { get; }
        /// <summary>The room that the instance stands in; the model's author sets it.</summary>
        public Architecture.Room Room { get; set; }
        /// <summary>The space that the instance stands in; the model's author sets it.</summary>
        public Mechanical.Space Space { get; set; }
        public MEPModel MEPModel { get; set; }
        public override ElementId GetTypeId() => Symbol.Id;
    }

    public class SpatialElement : Element
    {
        public SpatialElement(Document document, Category category, string name) : base(document, category, name) { }
    }

    /// <summary>
    /// Revit's PartType has many more members, with other numeric values; this stub keeps eight.
    /// </summary>
    public enum PartType { Undefined, Normal, Elbow, Tee, Cross, Cap, Transition, Union }

    public class ConnectorSet : IEnumerable<Connector>
    {
        private readonly List<Connector> _items = new List<Connector>();
        public bool IsEmpty => _items.Count == 0;
        public void Insert(Connector connector) { if (!_items.Contains(connector)) _items.Add(connector); }
        public IEnumerator<Connector> GetEnumerator() => _items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ConnectorManager
    {
        public ConnectorManager(Element owner) { Owner = owner; }
        public Element Owner { get; }
        public ConnectorSet Connectors { get; } = new ConnectorSet();

        /// <summary>Adds one more connector to the owner.</summary>
        public Connector AddConnector()
        {
            var connector = new Connector(this);
            Connectors.Insert(connector);
            return connector;
        }
    }

    public class Connector
    {
        internal Connector(ConnectorManager manager) { ConnectorManager = manager; }
        public ConnectorManager ConnectorManager { get; }
        public Element Owner => ConnectorManager.Owner;
        /// <summary>The connectors that this one is joined to.</summary>
        public ConnectorSet AllRefs { get; } = new ConnectorSet();
        public bool IsConnected => !AllRefs.IsEmpty;

        /// <summary>
        /// The join needs no open transaction here, unlike Revit's ConnectTo.
        /// </summary>
        public void ConnectTo(Connector other)
        {
            AllRefs.Insert(other);
            other.AllRefs.Insert(this);
        }
    }

    public class MEPModel
    {
        public MEPModel(Element owner) { ConnectorManager = new ConnectorManager(owner); }
        public ConnectorManager ConnectorManager { get; }
    }

    public class MechanicalFitting : MEPModel
    {
        public MechanicalFitting(Element owner, PartType partType) : base(owner) { PartType = partType; }
        public PartType PartType { get; }
    }

    /// <summary>A duct or pipe run.</summary>
    public class MEPCurve : Element
    {
        public MEPCurve(Document document, Category category, string name) : base(document, category, name)
        {
            // The run starts with no connectors, unlike a Revit duct or pipe, which has its end
            // connectors; tests add them with AddConnector.
            ConnectorManager = new ConnectorManager(this);
        }

        public ConnectorManager ConnectorManager { get; }
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> _elements;

        public FilteredElementCollector(Document document) { _elements = document.Elements; }

        public FilteredElementCollector OfClass(Type type)
        {
            // Any type is accepted here, while Revit throws for some, such as Room and Space,
            // which have to be collected as SpatialElement.
            _elements = _elements.Where(type.IsInstanceOfType);
            return this;
        }

        public FilteredElementCollector WhereElementIsNotElementType()
        {
            _elements = _elements.Where(e => !(e is ElementType));
            return this;
        }

        public IList<Element> ToElements() => _elements.ToList();
        /// <summary>
        /// Enumerating a collector with no filter works here, while Revit throws.
        /// </summary>
        public IEnumerator<Element> GetEnumerator() => _elements.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Revit's TransactionStatus also has Pending, Error and Proceed, which this stub never gives.
    /// </summary>
    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed }

    /// <summary>Only one transaction may be open in a document at a time, as in Revit.</summary>
    public class Transaction
    {
        private readonly Document _document;
        /// <summary>
        /// Unlike Revit's, this Transaction is not IDisposable, so nothing rolls it back when it is
        /// left started.
        /// </summary>
        public Transaction(Document document) { _document = document; }
        public TransactionStatus Status { get; private set; }
        public TransactionStatus GetStatus() => Status;

        public TransactionStatus Start(string name)
        {
            if (_document.IsModifiable) throw new InvalidOperationException("A transaction is already open.");
            _document.IsModifiable = true;
            return Status = TransactionStatus.Started;
        }

        public TransactionStatus Commit() => End(TransactionStatus.Committed);
        public TransactionStatus RollBack() => End(TransactionStatus.RolledBack);

        private TransactionStatus End(TransactionStatus status)
        {
            if (Status != TransactionStatus.Started) throw new InvalidOperationException("The transaction has not been started.");
            _document.IsModifiable = false;
            return Status = status;
        }
    }

    /// <summary>A group closes only when no transaction inside it is open, as in Revit.</summary>
    public class TransactionGroup
    {
        private readonly Document _document;
        public TransactionGroup(Document document) { _document = document; }
        public TransactionStatus Status { get; private set; }

        public TransactionStatus Start(string name)
        {
            // Only one group may be open per document here, while Revit lets transaction groups
            // nest.
            if (_document.OpenGroup != null) throw new InvalidOperationException("A transaction group is already open.");
            _document.OpenGroup = this;
            return Status = TransactionStatus.Started;
        }

        public TransactionStatus Assimilate() => End(TransactionStatus.Committed);
        public TransactionStatus RollBack() => End(TransactionStatus.RolledBack);

        private TransactionStatus End(TransactionStatus status)
        {
            if (Status != TransactionStatus.Started) throw new InvalidOperationException("The transaction group has not been started.");
            if (_document.IsModifiable) throw new InvalidOperationException("A transaction inside the group is still open.");
            _document.OpenGroup = null;
            return Status = status;
        }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Room : SpatialElement
    {
        public Room(Document document, string name) : base(document, new Category(-2000160, "Rooms"), name) { }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public class Space : SpatialElement
    {
        public Space(Document document, string name) : base(document, new Category(-2003600, "Spaces"), name) { }
    }
}
