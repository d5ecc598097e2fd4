/*
 * Binds one property, chosen by name, of an INotifyPropertyChanged object to a serialized
 * UnityEvent. StartObserve pushes the current value at once, then forwards each change of that
 * property, read back through PropertyHelper. Each typed subclass supplies a concrete serializable
 * event class, because Unity's serializer does not handle open generic UnityEvent fields.
 */
using System.ComponentModel;
using Common;
using Models;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Marker attribute with no members, placed on the serialized property name field.
/// </summary>
public class ObservablePropertyNameAttribute : PropertyAttribute
{

}

[System.Serializable]
public abstract class PropertyObserver<T>
{
    [ObservablePropertyName]
    [SerializeField]
    private string _propertyName;

    private INotifyPropertyChanged _observable;

    public PropertyObserver()
    {
    }


    public PropertyObserver(string propertyName)
    {
        this._propertyName = propertyName;
    }

    public T GetValue()
    {
        // Reads from the object stored by StartObserve; for value types the cast unboxes, so a
        // null or differently typed value throws.
        return (T)PropertyHelper.GetValue(_observable, _propertyName);
    }

    public void StartObserve(INotifyPropertyChanged observable)
    {
        if (observable == null)
        {
            Debug.LogError("ObservableProperty:observable object is null !");
            return;
        }

        // A null name is only logged, and observation still goes ahead.
        if (_propertyName == null)
        {
            Debug.LogError("ObservableProperty:_propertyName isnull !");
        }

        // Detaching from any earlier object first keeps only one object subscribed at a time.
        if (_observable != null)
        {
            _observable.PropertyChanged -= Observable_PropertyChanged;
        }

        _observable = observable;

        var value = (T)PropertyHelper.GetValue(observable, _propertyName);
        // The current value is pushed before subscribing, so listeners start in step with the
        // observed object.
        Events.Invoke(value);

        observable.PropertyChanged += Observable_PropertyChanged;
    }

    public void StopObserve()
    {
        if (_observable != null)
        {
            _observable.PropertyChanged -= Observable_PropertyChanged;
            _observable = null;
        }
    }

    public void StopObserve(INotifyPropertyChanged observable)
    {
        // Detaches only from the given object and leaves _observable set, so GetValue still reads
        // the stored one.
        observable.PropertyChanged -= Observable_PropertyChanged;
    }

    private void Observable_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Every property change on the observed object arrives here; only the configured name
        // passes.
        if (_propertyName != e.PropertyName)
        {
            return;
        }
        // Reads from the sender, not from the stored object.
        var value = (T)PropertyHelper.GetValue(sender, _propertyName);
        Events.Invoke(value);
    }

    public abstract UnityEvent<T> Events { get; }
}

[System.Serializable]
public class StringObserver : PropertyObserver<string>
{
    [System.Serializable]
    public class NicknameObserverEvent : UnityEvent<string>
    {

    }

    [SerializeField]
    private NicknameObserverEvent _event = new NicknameObserverEvent();

    public override UnityEvent<string> Events
    {
        get { return _event; }
    }
}

[System.Serializable]
public class IntObserver : PropertyObserver<int>
{
    [System.Serializable]
    public class NicknameObserverEvent : UnityEvent<int>
    {

    }

    [SerializeField]
    private NicknameObserverEvent _event = new NicknameObserverEvent();

    public override UnityEvent<int> Events
    {
        get { return _event; }
    }
}

[System.Serializable]
public class FloatObserver : PropertyObserver<float>
{
    [System.Serializable]
    public class NicknameObserverEvent : UnityEvent<float>
    {

    }

    [SerializeField]
    private NicknameObserverEvent _event = new NicknameObserverEvent();

    public override UnityEvent<float> Events
    {
        get { return _event; }
    }
}

[System.Serializable]
public class SexObserver : PropertyObserver<Sex>
{
    [System.Serializable]
    public class ObserverEvent : UnityEvent<Sex>
    {

    }

    [SerializeField]
    private ObserverEvent _event = new ObserverEvent();

    public override UnityEvent<Sex> Events
    {
        get { return _event; }
    }
}

[System.Serializable]
public class PlayerInfoObserver : PropertyObserver<PlayerInfo>
{
    [System.Serializable]
    public class ObserverEvent : UnityEvent<PlayerInfo>
    {

    }

    [SerializeField]
    private ObserverEvent _event = new ObserverEvent();

    public override UnityEvent<PlayerInfo> Events
    {
        get { return _event; }
    }
}
