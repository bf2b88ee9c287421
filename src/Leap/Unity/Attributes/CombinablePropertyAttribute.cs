/*
 * Abstract PropertyAttribute base exposing public reflection field info and a component reference,
 * neither set here.
 */
using UnityEngine;
using System.Reflection;

namespace Leap.Unity.Attributes {
  public abstract class CombinablePropertyAttribute : PropertyAttribute {

    public FieldInfo fieldInfo;
    public Component component;

    protected CombinablePropertyAttribute() : base() { }

  }
}
