using System.Collections.Generic;

public delegate void EventObserver(object sender, EventName name, IEvent e);

/// <summary>
/// Observers per event name. Send works on a copy, so handlers may add or remove observers while an
/// event is sent; one removed during a send is not called.
/// </summary>
public class EventManager
{
    public static EventManager defaultInstance = new EventManager();

    private Dictionary<EventName, List<EventObserver>> observers = new Dictionary<EventName, List<EventObserver>>();

    public void AddObserver(EventName name, EventObserver observer)
    {
        List<EventObserver> list;
        if (!observers.TryGetValue(name, out list))
        {
            list = new List<EventObserver>();
            observers[name] = list;
        }
        list.Add(observer);
    }

    public void RemoveObserversWithTarget(object target)
    {
        foreach (var list in observers.Values)
        {
            list.RemoveAll(observer => observer.Target == target);
        }
    }

    public void Send(object sender, EventName name, IEvent e)
    {
        List<EventObserver> list;
        if (observers.TryGetValue(name, out list))
        {
            foreach (var observer in list.ToArray())
            {
                if (list.Contains(observer))
                {
                    observer(sender, name, e);
                }
            }
        }
    }
}
