// ObscuredBool imports this namespace; it holds no type yet.
namespace CodeStage.AntiCheat.Exceptions
{
}
