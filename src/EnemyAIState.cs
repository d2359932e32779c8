/// <summary>
/// Five enemy AI states, numbered zero to four, the last named Bos.
/// </summary>
public enum EnemyAIState
{
    ArkadanTakipEdiyor,
    ArkadanTakipEdiliyor,
    KafaKafayaGeliyor,
    DikAciIleGeliyor,
    Bos
}
