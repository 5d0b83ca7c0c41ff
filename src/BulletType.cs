// In AutoGun's order; the int picks the gun sound.
public enum BulletType {standard, strong, homing, laser, nuke, fast, hyper, wanderer, swirl, spin, mine, blade, tiny, electric, missile}
