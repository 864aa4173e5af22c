using UnityEngine;

public class ballvistrel : MonoBehaviour
{
    //создание объектов
    public GameObject bulletPrefab; //префаб нашей пули
    public Transform shotPoint; //точка вылета
    //настройки стрельбы
    public float fireForce; //сила выстрела
    public float fireSpread; //разброс
    float timer; //таймер
    public GUIStyle timeStyle;
    Transform tform; //для оптимизации производительности
    
    //Запуск скрипта
    void Start()
    {
        timer = 3.0f;//присваиваем таймеру значение
        tform = transform; //оптимизация
        // Fires immediately, then again every 3 seconds.
        Fire(); //стреляем сразу при запуске игры
    }

    //срабатывает каждый кадр
    void Update()
    {
        //уменьшаем таймер с каждым кадром
        timer -= Time.deltaTime;
        //если таймер иссякает, то стреляем
        if (timer <= 0.0f)
        {
            Fire();//вызов метода выстрела
        }
    }

    //метод выстрела
    void Fire()
    {
        // Resets to a fixed 3; the value in Start must match for an even rhythm.
        timer = 3; //присваиваем таймеру прежнее значение

        //если назначена точка вылета, то присваиваем её
        Vector3 firepoint;
        if (shotPoint)
        {
            firepoint = shotPoint.position;
        }
        else
        //в противном случае - генерируем по координатам от объекта/дула, на котором висит этот скрипт
        {
            // Fallback spawn point: one unit forward, one right and one down from this object, in
            // local axes.
            firepoint = (tform.position + tform.forward + tform.right - tform.up);
        }

        //берём наклон от объекта/дула, чтобы направить пулю в ту же сторону
        Quaternion firerotation = Quaternion.Euler(tform.eulerAngles.x, tform.eulerAngles.y, tform.eulerAngles.z );
        GameObject bullet = (GameObject)Instantiate(bulletPrefab, firepoint, firerotation);

        // The ball is launched along its negative local right axis, so the prefab must be oriented
        // to match.
        bullet.rigidbody.AddForce(bullet.transform.right * -1.0f * fireForce, ForceMode.Impulse);
    }
}
