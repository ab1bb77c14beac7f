/*
 * Hands out list items one per Pull in one of three orders chosen at construction: ping-pong,
 * wrapping around, or forward until the last item, which then repeats. Each mode uses
 * currentItemIndex in its own way; counter and nextStep serve only ping-pong.
 */
using System.Collections.Generic;
using System.Linq;

public class ListLooper<T>
{
    public List<T> ListToLoopThrough { get; private set; }

    private int currentItemIndex;
    private int counter;
    private int nextStep;
    private LoopType loopType;

    public enum LoopType
    {
        PingPong,
        Continous,
        OneWayForward,
    }

    public ListLooper(List<T> listToLoopThrough, LoopType loopType)
    {
        this.nextStep = 1;
        this.ListToLoopThrough = listToLoopThrough;
        currentItemIndex = counter = 0;
        this.loopType = loopType;
    }

    public T Pull()
    {
        switch (loopType)
        {
            case LoopType.Continous:
                return PullContinous();
            case LoopType.PingPong:
                return PullPingPong();
            case LoopType.OneWayForward:
                return PullOneWayForward();
            // Values outside the enum fall back to ping-pong.
            default:
                return PullPingPong();
        }
    }

    T PullPingPong()
    {
        counter++;
        // With A, B, C, counter 1 and 2 give A and B. At counter 3 the step turns to -1 and
        // counter resets to 1, but C is still returned first, giving A, B, C, B, A, B, C.
        if (counter == ListToLoopThrough.Count)
        {
            nextStep = -nextStep;
            counter = 1;
        }
        var point = ListToLoopThrough[currentItemIndex];
        currentItemIndex += nextStep;
        return point;
    }

    T PullContinous()
    {
        // The index wraps before reading, so A follows C.
        if (currentItemIndex == ListToLoopThrough.Count)
        {
            currentItemIndex = 0;
        }

        return ListToLoopThrough[currentItemIndex++];
    }

    T PullOneWayForward()
    {
        if (currentItemIndex == ListToLoopThrough.Count)
        {
            // Past the end, keeps returning the last item without moving.
            return ListToLoopThrough[currentItemIndex - 1];
        }

        return ListToLoopThrough[currentItemIndex++];
    }

    public T Last()
    {
        return ListToLoopThrough.Last();
    }

    public T First()
    {
        return ListToLoopThrough.First();
    }
}
