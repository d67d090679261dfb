// Stands in for AppKit.NSLayoutConstraint and the layout anchors (NSLayoutAnchor<T>,
// NSLayoutXAxisAnchor, NSLayoutYAxisAnchor, NSLayoutDimension) of Apple's platform assembly:
// constraints are kept as made and marked active; no layout is solved.
using System;
using System.Collections.Generic;
using Foundation;
using ObjCRuntime;

namespace AppKit
{
    public enum NSLayoutAttribute : long
    {
        NoAttribute = 0,
        Left = 1,
        Right = 2,
        Top = 3,
        Bottom = 4,
        Leading = 5,
        Trailing = 6,
        Width = 7,
        Height = 8,
        CenterX = 9,
        CenterY = 10,
    }

    public enum NSLayoutRelation : long
    {
        LessThanOrEqual = -1,
        Equal = 0,
        GreaterThanOrEqual = 1,
    }

    [Register ("NSLayoutAnchor", true)]
    public class NSLayoutAnchor<AnchorType> : NSObject where AnchorType : NSObject
    {
        internal NSLayoutAnchor (NSView view, NSLayoutAttribute attribute)
        {
            View = view;
            Attribute = attribute;
        }

        public NSView View { get; }

        public NSLayoutAttribute Attribute { get; }

        public virtual NSLayoutConstraint ConstraintEqualTo (NSLayoutAnchor<AnchorType> anchor) => ConstraintEqualTo (anchor, 0);

        public virtual NSLayoutConstraint ConstraintEqualTo (NSLayoutAnchor<AnchorType> anchor, nfloat constant) => new NSLayoutConstraint (View, Attribute, NSLayoutRelation.Equal, anchor?.View, anchor?.Attribute ?? NSLayoutAttribute.NoAttribute, 1, constant);

        public virtual NSLayoutConstraint ConstraintGreaterThanOrEqualTo (NSLayoutAnchor<AnchorType> anchor, nfloat constant) => new NSLayoutConstraint (View, Attribute, NSLayoutRelation.GreaterThanOrEqual, anchor?.View, anchor?.Attribute ?? NSLayoutAttribute.NoAttribute, 1, constant);

        public virtual NSLayoutConstraint ConstraintLessThanOrEqualTo (NSLayoutAnchor<AnchorType> anchor, nfloat constant) => new NSLayoutConstraint (View, Attribute, NSLayoutRelation.LessThanOrEqual, anchor?.View, anchor?.Attribute ?? NSLayoutAttribute.NoAttribute, 1, constant);
    }

    [Register ("NSLayoutXAxisAnchor", true)]
    public class NSLayoutXAxisAnchor : NSLayoutAnchor<NSLayoutXAxisAnchor>
    {
        internal NSLayoutXAxisAnchor (NSView view, NSLayoutAttribute attribute) : base (view, attribute)
        {
        }
    }

    [Register ("NSLayoutYAxisAnchor", true)]
    public class NSLayoutYAxisAnchor : NSLayoutAnchor<NSLayoutYAxisAnchor>
    {
        internal NSLayoutYAxisAnchor (NSView view, NSLayoutAttribute attribute) : base (view, attribute)
        {
        }
    }

    [Register ("NSLayoutDimension", true)]
    public class NSLayoutDimension : NSLayoutAnchor<NSLayoutDimension>
    {
        internal NSLayoutDimension (NSView view, NSLayoutAttribute attribute) : base (view, attribute)
        {
        }

        public virtual NSLayoutConstraint ConstraintEqualTo (NSLayoutDimension anchor, nfloat multiplier, nfloat constant) => new NSLayoutConstraint (View, Attribute, NSLayoutRelation.Equal, anchor?.View, anchor?.Attribute ?? NSLayoutAttribute.NoAttribute, multiplier, constant);

        public virtual NSLayoutConstraint ConstraintLessThanOrEqualTo (NSLayoutDimension anchor, nfloat multiplier, nfloat constant) => new NSLayoutConstraint (View, Attribute, NSLayoutRelation.LessThanOrEqual, anchor?.View, anchor?.Attribute ?? NSLayoutAttribute.NoAttribute, multiplier, constant);

        public virtual NSLayoutConstraint ConstraintEqualTo (nfloat constant) => new NSLayoutConstraint (View, Attribute, NSLayoutRelation.Equal, null, NSLayoutAttribute.NoAttribute, 1, constant);

        public virtual NSLayoutConstraint ConstraintLessThanOrEqualTo (nfloat constant) => new NSLayoutConstraint (View, Attribute, NSLayoutRelation.LessThanOrEqual, null, NSLayoutAttribute.NoAttribute, 1, constant);

        public virtual NSLayoutConstraint ConstraintGreaterThanOrEqualTo (nfloat constant) => new NSLayoutConstraint (View, Attribute, NSLayoutRelation.GreaterThanOrEqual, null, NSLayoutAttribute.NoAttribute, 1, constant);
    }

    [Register ("NSLayoutConstraint", true)]
    public class NSLayoutConstraint : NSObject
    {
        /// <summary>
        /// Activating only records the constraint in this process-wide list, which holds it until
        /// it is deactivated. AppKit instead installs an active constraint on the views' closest
        /// common ancestor, where that view's constraints can see it.
        /// </summary>
        static readonly List<NSLayoutConstraint> active = new List<NSLayoutConstraint> ();

        internal NSLayoutConstraint (NSView first, NSLayoutAttribute firstAttribute, NSLayoutRelation relation, NSView second, NSLayoutAttribute secondAttribute, nfloat multiplier, nfloat constant)
        {
            FirstItem = first;
            FirstAttribute = firstAttribute;
            Relation = relation;
            SecondItem = second;
            SecondAttribute = secondAttribute;
            Multiplier = multiplier;
            Constant = constant;
        }

        /// <summary>
        /// An item that is not an NSView, such as a layout guide, becomes null here. AppKit keeps
        /// such an item as the constraint's first or second item.
        /// </summary>
        public static NSLayoutConstraint Create (NSObject view1, NSLayoutAttribute attribute1, NSLayoutRelation relation, NSObject view2, NSLayoutAttribute attribute2, nfloat multiplier, nfloat constant)
            => new NSLayoutConstraint (view1 as NSView, attribute1, relation, view2 as NSView, attribute2, multiplier, constant);

        public NSView FirstItem { get; }

        public NSLayoutAttribute FirstAttribute { get; }

        public NSLayoutRelation Relation { get; }

        public NSView SecondItem { get; }

        public NSLayoutAttribute SecondAttribute { get; }

        public nfloat Multiplier { get; }

        public virtual nfloat Constant { get; set; }

        public virtual bool Active {
            get {
                lock (active)
                    return active.Contains (this);
            }
            set {
                lock (active) {
                    active.Remove (this);
                    if (value)
                        active.Add (this);
                }
            }
        }

        public static void ActivateConstraints (params NSLayoutConstraint [] constraints)
        {
            foreach (var constraint in constraints ?? Array.Empty<NSLayoutConstraint> ())
                constraint.Active = true;
        }

        public static void DeactivateConstraints (params NSLayoutConstraint [] constraints)
        {
            foreach (var constraint in constraints ?? Array.Empty<NSLayoutConstraint> ())
                constraint.Active = false;
        }
    }
}
