/// <summary>
/// One layer of a hero's life pool, holding current and maximum life and two recovery speeds;
/// HeroData builds these layers and updates them in place.
/// </summary>
public class LifeInfo
{
    public float life;
    public float life_max;
    public float recover_speed;
    public float recover_max_speed;
    public LifeInfo()
    {

    }
    public LifeInfo(float life, float life_max, float recover_speed, float recover_max_speed)
    {
        this.life = life;
        this.life_max = life_max;
        this.recover_speed = recover_speed;
        this.recover_max_speed = recover_max_speed;
    }
}
