/*
 * Tracks a current and a previous value of an enum-like struct, and updates both on each change.
 */
using System;

/// <summary>
/// Base class that can be used by a state machine.
/// </summary>
public class StateMachine<T> where T : struct, IConvertible, IComparable, IFormattable
{
    /// <summary>
    /// Gets the current state.
    /// </summary>
    /// <value>The current.</value>
    public T CurrentState { get; protected set; }

    /// <summary>
    /// Gets the previous state.
    /// </summary>
    /// <value>The previous.</value>
    public T PreviousState { get; protected set; }

    /// <summary>
    /// Public constructor
    /// </summary>
    /// <param name="current">Current state - usualy initial state.</param>
    public StateMachine(T current)
    {
        CurrentState = current;
    }

    /// <summary>
    /// Changes current state machine state.
    /// </summary>
    /// <param name="newState">Value represeting new state.</param>
    public virtual void ChangeState(T newState)
    {
        // The old state is saved before it is overwritten, so ChangeState(A) followed by
        // ChangeState(B) leaves Current at B and Previous at A.
        PreviousState = CurrentState;
        CurrentState = newState;
    }

    /// <summary>
    /// Restores previous state (swap current and previous states).
    /// </summary>
    public virtual void RestorePreviousState()
    {
        // Only CurrentState is assigned and PreviousState keeps its value. Before any ChangeState,
        // PreviousState is default(T), the zero value.
        CurrentState = PreviousState;
    }
}
