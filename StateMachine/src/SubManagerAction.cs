namespace StateMachine
{
}
