// Stand-in for the Csla framework, which no registry here serves: only the members BusinessLibrary calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;

namespace Csla
{
  public class PropertyInfo<T>
  {
    public PropertyInfo(string name) => Name = name;

    public string Name { get; }
  }

  public class FetchAttribute : Attribute
  {
  }

  public abstract class BusinessBase<T> : INotifyPropertyChanged where T : BusinessBase<T>
  {
    private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

    protected BusinessBase() => AddBusinessRules();

    public event PropertyChangedEventHandler PropertyChanged;

    public bool IsNew { get; private set; } = true;

    public bool IsDirty { get; private set; } = true;

    public bool IsValid => BusinessRules.BrokenRules.Count == 0;

    protected Rules.BusinessRules BusinessRules { get; } = new Rules.BusinessRules();

    protected static PropertyInfo<P> RegisterProperty<P>(Expression<Func<T, P>> property) =>
      new PropertyInfo<P>(((MemberExpression)property.Body).Member.Name);

    protected virtual void AddBusinessRules()
    {
    }

    protected P GetProperty<P>(PropertyInfo<P> property) =>
      _values.TryGetValue(property.Name, out var value) ? (P)value : default;

    protected void SetProperty<P>(PropertyInfo<P> property, P value)
    {
      if (Equals(GetProperty(property), value))
        return;
      _values[property.Name] = value;
      IsDirty = true;
      BusinessRules.CheckRules();
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property.Name));
    }

    internal void MarkOld() => IsNew = IsDirty = false;
  }

  public static class DataPortal
  {
    /// <summary>
    /// This stub's Create only calls the parameterless constructor and runs no create operation on
    /// the object, unlike Csla's data portal, which invokes the type's [Create] method.
    /// </summary>
    public static T Create<T>() where T : BusinessBase<T>, new() => new T();

    public static Task<T> CreateAsync<T>() where T : BusinessBase<T>, new() => Task.Run(Create<T>);

    public static T Fetch<T>(object criteria) where T : BusinessBase<T>, new()
    {
      var obj = new T();
      typeof(T).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
        .Single(m => m.IsDefined(typeof(FetchAttribute)) && m.GetParameters().Length == 1
          && m.GetParameters()[0].ParameterType.IsInstanceOfType(criteria))
        .Invoke(obj, new[] { criteria });
      obj.MarkOld();
      return obj;
    }

    public static Task<T> FetchAsync<T>(object criteria) where T : BusinessBase<T>, new() =>
      Task.Run(() => Fetch<T>(criteria));
  }
}

namespace Csla.Rules
{
  public class BusinessRules
  {
    public List<string> BrokenRules { get; } = new List<string>();

    // No rule can be registered, so re-running them leaves none broken.
    public void CheckRules() => BrokenRules.Clear();
  }
}
