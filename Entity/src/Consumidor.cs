namespace Entity
{
    /// <summary>
    /// Client code 1 is the walk-in consumer: it is never deleted and is exempt from the credit
    /// checks that other clients get.
    /// </summary>
    public class Consumidor
    {
        public const int CLIENTE_1 = 1;
    }
}
