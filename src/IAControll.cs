/*
 * Moves one NavMeshAgent character through a set of EnemyState behaviours. Each frame, Update does
 * four things in order: it copies in the Stay, Finish and Exit objects cached in Start, picks the
 * nearest of each, refreshes the distances, and calls EvaluarAccion to pick a state. That state is
 * chosen from health thresholds and from the closePartner, closeEnemy and onGroup flags, which the
 * trigger callbacks keep up to date. Update then moves the agent according to the state. Bullet
 * collisions lower health, and ColorVida turns health into a colour, wounded and dead counters in
 * GameControll, and a frozen body at zero. Entering Finish or Exit triggers adds to GameControll
 * scores, once each, guarded by goal and scaped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class IAControll : MonoBehaviour
{
    /// <summary>
    /// Candidate destinations. While the game is in Running or Start and objects with the matching
    /// tag exist, Update replaces these arrays with the ones cached in Start.
    /// </summary>
    public GameObject[] target;
    /// <summary>
    /// Nearest Finish object this frame. EvaluarAccion puts _stayRiot here when it is unset.
    /// </summary>
    public GameObject _target;
    public GameObject[] exit;
    public GameObject _exit;
    public GameObject[] stayRiot;
    public GameObject _stayRiot;

    /// <summary>
    /// Transforms added by OnTriggerEnter when this object is tagged Vision and meets an
    /// Enemy-tagged collider, and removed by OnTriggerExit. Entries can become destroyed, which
    /// MeetingPoint skips.
    /// </summary>
    public List<Transform> band;
    Rigidbody rigid;
    public NavMeshAgent agent;

    public EnemyState estado;

    /// <summary>
    /// Gap MoveCloserPartner keeps from the partner.
    /// </summary>
    public float distPartner = 3f;
    /// <summary>
    /// Radius for closeEnemy on trigger entry, and for the Evitando checks in EvaluarAccion.
    /// </summary>
    public float distEnemy = 3f;
    public float distEnemyper=2f;

    /// <summary>
    /// The state rules use 35% and 50% of this value. With 4, they give 1.4 and 2, so a health of 1
    /// or less means retreat.
    /// </summary>
    public int maxHealth = 4;
    public int actHealth;

    public bool goal = false;
    public bool scaped = false;
    public bool dead = false;
    public bool herido = false;

    /// <summary>
    /// Base speed. Update scales it by a health factor, and while GameControll.agreManifestantes is
    /// above 2 it adds one per frame until the value passes 8.
    /// </summary>
    public float speed = 1;

    public bool closePartner=false;
    public bool closeEnemy = false;
    public bool onGroup = false;
    public bool blocked = false;
    /// <summary>
    /// Set when an enemy is close or a particle hits, and cleared when a Bonus collision ends.
    /// While set, it blocks the Covertura switches in the group branch of EvaluarAccion.
    /// </summary>
    public bool _onAvoid = false;

    public enum EnemyState
    {
        Asalto, Retirada, Covertura, Esperando, Evitando, Quieto
    }

    string tagEnemy = "Enemy";
    string tagVision = "Vision";
    string tagPlayer = "Player";
    string tagBullet = "Bullet";
    string tagBonus = "Bonus";
    string tagAEnemy = "ActionEnemy";
    string tagStay = "Stay";
    string tagFinish = "Finish";
    string tagExit = "Exit";

    public float distanceToStay;
    public float distanceToTarget;
    public float distanceToExit;

    public  Transform _partner;

    private GameControll _game;

    private string _nameThis;

    /// <summary>
    /// Filled once in Start, so objects tagged later are not in these arrays.
    /// </summary>
    private GameObject[] _objectStay;
    private GameObject[] _objectFinish;
    private GameObject[] _objectExit;

    private bool otherDead=false;
    private string _otherTag;
    private string _otherParentTag;
    private string _thisTag;

    void Start()
    {
        actHealth = maxHealth;
        rigid = this.GetComponent<Rigidbody>();
        agent = this.GetComponent<NavMeshAgent>();
        agent.speed = speed;
        // A GameControll must exist, because Update and ElegirStay read its estado every frame.
        _game = FindObjectOfType<GameControll>();
        _nameThis = this.transform.name;

        _objectExit = GameObject.FindGameObjectsWithTag(tagExit);
        _objectFinish = GameObject.FindGameObjectsWithTag(tagFinish);
        _objectStay = GameObject.FindGameObjectsWithTag(tagStay);

    }

    /// <summary>
    /// The caller checks stayRiot.Length &gt; 0 first. In the Start state, or when nothing is within
    /// 1000 units, index 0 is returned.
    /// </summary>
    GameObject ElegirStay()
    {
        float dist = 1000;
        float distAct;
        int nearest=0;
        if (_game.estado!=GameControll.GameState.Start)
        {
            for (int i = 0; i < stayRiot.Length; i++)
            {
                distAct = (this.transform.position - stayRiot[i].transform.position).magnitude;
                if (distAct < dist)
                {
                    nearest = i;
                    dist = distAct;
                }
            }
            
        }
        return stayRiot[nearest];
    }

    /// <summary>
    /// Linear search for the nearest target. dist starts at 1000, so when none is within 1000 units
    /// index 0 is returned. Callers check that target is non-empty first.
    /// </summary>
    GameObject ElegirTarget()
    {
        float dist = 1000;
        float distAct;
        int nearest=0;
        for (int i = 0; i < target.Length; i++)
        {
            distAct = (this.transform.position - target[i].transform.position).magnitude;
            if (distAct<dist)
            {
                nearest = i;
                dist = distAct;
            }
        }
        return target[nearest];
    }

    /// <summary>
    /// Same nearest search over exit, falling back to index 0 beyond 1000 units.
    /// </summary>
    GameObject ElegirExit()
    {
        float dist = 1000;
        float distAct;
        int nearest=0;
        for (int i=0; i<exit.Length; i++)
        {
            distAct = (this.transform.position - exit[i].transform.position).magnitude;

            if (distAct<dist)
            {
                dist = distAct;
                nearest = i;
            }
        }
        return exit[nearest];
    }
    
    void Update()
    {
        if (_game.estado == GameControll.GameState.Running || _game.estado == GameControll.GameState.Start)
        {
            // Each tag query runs only as a presence test. The arrays copied in are the ones
            // cached in Start.
            if (GameObject.FindGameObjectsWithTag(tagStay).Length > 0)
            {
                stayRiot = _objectStay;
            }
            if (GameObject.FindGameObjectsWithTag(tagFinish).Length > 0)
            {
                target = _objectFinish;
            }
            if (GameObject.FindGameObjectsWithTag(tagExit).Length > 0)
            {
                exit = _objectExit;
            }
        }

        // ColorVida sets Quieto once health reaches zero. ColorVida still runs each frame here, so
        // the rigidbody velocity keeps being zeroed.
        if (estado==EnemyState.Quieto)
        {
            agent.Stop();
            agent.velocity = Vector3.zero;
            agent.angularSpeed = 0;
            ColorVida();
        }
        else
        {
            ColorVida();
            // With no Finish object the distance reads as far. If an earlier _target is still set,
            // the distance update below replaces this value.
            if (this.target.Length == 0 || this.target == null)
            {
                distanceToTarget = 10000;
            }
            if (target.Length > 0)
            {
                _target = ElegirTarget();
            }
            if (exit.Length>0)
            {
                _exit = ElegirExit();
            }

            if (stayRiot.Length > 0)
            {
                _stayRiot = ElegirStay();
            }

            
            // Health factor. At full health 4 it is 4*0.111*4 = 1.776, and at health 1 it is
            // 0.444, so hurt agents slow down.
            float h = maxHealth * 0.111f * actHealth;

            // While speed is being raised, agent.speed is not rescaled. Once speed passes 8, or
            // agreManifestantes drops to 2 or less, the scaled value is applied.
            if (_game.agreManifestantes > 2 && speed <= 8)
            {
                speed++;
            }
            else
            {
                agent.speed = speed*h;
            }

            if (estado == EnemyState.Retirada && _exit)
            {
                agent.Resume();
                // Only the exit's x and z are used; the destination's y is set to 0.
                agent.SetDestination(new Vector3(_exit.transform.position.x,0, _exit.transform.position.z));
            }
            if (_exit) distanceToExit = (this.transform.position - _exit.transform.position).magnitude;
            // distanceToStay is refreshed only when there is no target, because EvaluarAccion
            // copies it into distanceToTarget only in that case.
            if (_target)
            {
                distanceToTarget = (this.transform.position - _target.transform.position).magnitude;
            }
            else if(_stayRiot)
            {
                distanceToStay = (this.transform.position - _stayRiot.transform.position).magnitude;
            }

            // The state set here is acted on by the blocks below in the same frame. A switch to
            // Retirada moves the agent only on the next frame, because the Retirada block runs
            // earlier in Update.
            EvaluarAccion();


            if (estado == EnemyState.Esperando)
            {
                // Waits in place unless health is under 35% of maxHealth.
                if (actHealth < maxHealth * 0.35f)
                {
                    estado = EnemyState.Retirada;
                }
                else
                {
                    agent.Stop();
                }
            }

            if (estado == EnemyState.Asalto)
            {
                if (target.Length > 0)
                {
                    _target = ElegirTarget();
                    agent.SetDestination(new Vector3(_target.transform.position.x, 0 ,_target.transform.position.z));
                }
                // Resume undoes a Stop left by Esperando.
                agent.Resume();
            }

            if (estado == EnemyState.Covertura)
            {
                // Heads for the group centre when grouped, otherwise for the closest partner.
                if (onGroup)
                {
                    MovimientoGrupo();
                }
                else
                {
                    MoveCloserPartner();
                }
            }

            if (estado == EnemyState.Evitando)
            {
                AvoidEnemy();
            }
        }
        

    }

    /// <summary>
    /// Sends the agent to the band average from MeetingPoint.
    /// </summary>
    void MovimientoGrupo()
    {
        agent.SetDestination(MeetingPoint());
    }

    /// <summary>
    /// Nearest Player-tagged object within 1000 units, skipping any that shares this object's name.
    /// It returns null when none is in range, and AvoidEnemy and RodearEnemy use the result without
    /// a check, so they need one in range.
    /// </summary>
    public Transform CloseEnemy()
    {
        Transform ce=null;
        GameObject[] _players;
        float distance = 1000;
        _players = GameObject.FindGameObjectsWithTag(tagPlayer);

        foreach (var enemy in _players)
        {
            if (enemy.name != this.transform.name)
            {
                if ((enemy.transform.position - this.transform.position).magnitude < distance)
                {
                    distance = (enemy.transform.position - this.transform.position).magnitude;
                    ce = enemy.transform;
                }
            }
        }
        return ce;
    }

    /// <summary>
    /// Nearest Enemy-tagged object within 1000 units other than one sharing this name, or null.
    /// </summary>
    public Transform CloserPartner()
    {
        Transform cp = null;
        GameObject[] _partners;
        float distance = 1000;
        _partners=GameObject.FindGameObjectsWithTag(tagEnemy);

        foreach (var partner in _partners)
        {
            if (partner.name != this.transform.name)
            {
                if((partner.transform.position-this.transform.position).magnitude<distance)
                {
                    distance = (partner.transform.position - this.transform.position).magnitude;
                    cp = partner.transform;
                }
            }
        }

        return cp;
    }

    void MoveCloserPartner()
    {
        Transform cp = CloserPartner();
        // Heads for the point distPartner short of the partner, on this agent's side.
        if (cp) agent.SetDestination(cp.position + (this.transform.position - cp.position).normalized * distPartner);
    }

    void AvoidEnemy()
    {
        Transform ce = CloseEnemy();
        // The vector to the enemy is reversed, scaled by distEnemyper and added to the own
        // position. Agent at (0,0,0), enemy at (1,0,2) and distEnemyper 2 give (-2,0,-4).
        agent.SetDestination(this.transform.position + (ce.position-this.transform.position)*distEnemyper*-1);
    }

    /// <summary>
    /// Sends the agent straight to the nearest Player-tagged object, which must exist within 1000
    /// units.
    /// </summary>
    void RodearEnemy()
    {
        Transform ce = CloseEnemy();
        agent.SetDestination(ce.position);
    }

    /// <summary>
    /// Average of the own position and every live band member. For self (6,0,0) with members
    /// (1,0,0) and (2,0,0), the result is (9,0,0)/3 = (3,0,0). With one member or none, it is the
    /// own position.
    /// </summary>
    Vector3 MeetingPoint()
    {
        Vector3 res = this.transform.position;
        int n = 1;

        if (band.Count>1)
        {
            for (int i = 0; i < band.Count; i++)
            {
                if (band[i])
                {
                    res += band[i].position;
                    n++;
                }
            }
        }
        return (res)/n;
    }

    /// <summary>
    /// Picks estado from goal, onGroup, closePartner, closeEnemy and health at 35% and 50% of
    /// maxHealth. Any path that assigns nothing keeps the previous state.
    /// </summary>
    public void EvaluarAccion()
    {
        // The stay point stands in for a missing target, with its distance, so the same rules
        // steer the agent toward it.
        if (!_target && _stayRiot)
        {
            _target = _stayRiot;
            distanceToTarget = distanceToStay;
        }
        if (!goal)
        {
            
            if (_target)
            {
                // The state is left unchanged while the agent sits exactly on the target position.
                if (!onGroup&&this.transform.position!=_target.transform.position)
                {
                    if (closePartner && actHealth > maxHealth * 0.35f && closeEnemy)
                    {
                        // With closePartner set, CloserPartner must find someone. The partner's
                        // IAControll is read from it or its children.
                        if (CloserPartner().GetComponentInChildren<IAControll>().actHealth > 0)
                        {
                            estado = EnemyState.Covertura;
                        }
                    }
                    else if (closeEnemy)
                    {
                        // The _onAvoid set here lasts until a Bonus collision ends.
                        _onAvoid = true;
                        if (actHealth <= maxHealth * 0.35f)
                        {
                            estado = EnemyState.Retirada;
                        }
                    }

                    // This runs after the checks above and can overwrite their result. For
                    // example, with closePartner, closeEnemy and high health, Covertura is set
                    // first and then turns into Asalto if EvalOportunidad holds.
                    if (!closePartner)
                    {
                        if (closeEnemy && actHealth > maxHealth * 0.35f)
                        {
                            // Evitando first, then Asalto if EvalOportunidad holds and health is
                            // at least half, which with maxHealth 4 means 2 or more.
                            if ((CloseEnemy().position - this.transform.position).magnitude < distEnemy)
                            {
                                estado = EnemyState.Evitando;
                                if (EvalOportunidad()&&actHealth>=maxHealth*0.5f)
                                {
                                    estado = EnemyState.Asalto;
                                }
                            }
                        }
                        else if (closeEnemy && actHealth <= maxHealth * 0.35f)
                        {
                            estado = EnemyState.Retirada;
                        }
                        else if (!closeEnemy)
                        {
                            if (actHealth > maxHealth * 0.35f)
                            {
                                estado = EnemyState.Asalto;
                            }
                            else if (actHealth <= maxHealth * 0.35f)
                            {
                                estado = EnemyState.Retirada;
                            }
                        }

                    }
                    else
                    {
                        // Strictly above half here. With maxHealth 4, health 3 or 4 can give
                        // Asalto, while health 2 falls back to Covertura.
                        if (EvalOportunidad() && actHealth > maxHealth * 0.5f)
                        {
                            estado = EnemyState.Asalto;
                        }
                        else
                        {
                            estado = EnemyState.Covertura;
                        }
                    }
                }
                else if (onGroup && this.transform.position != _target.transform.position)
                {
                    if (closeEnemy)
                    {
                        // At exactly distEnemy, neither distance test holds. Inside distEnemy with
                        // health 2 of 4, the first test fails on health and the state is kept.
                        if ((CloseEnemy().position - this.transform.position).magnitude < distEnemy && actHealth > maxHealth * 0.5f)
                        {
                            estado = EnemyState.Evitando;
                        }
                        else if ((CloseEnemy().position - this.transform.position).magnitude > distEnemy && actHealth > maxHealth * 0.35f)
                        {
                            if (EvalOportunidad() && actHealth >= maxHealth * 0.5f)
                            {
                                estado = EnemyState.Asalto;
                            }
                            else if (closePartner && actHealth >= maxHealth * 0.5f)
                            {
                                if (CloserPartner().GetComponentInChildren<IAControll>().actHealth > 0 && !_onAvoid)
                                {
                                    estado = EnemyState.Covertura;
                                }
                            }
                            else if (!closePartner && actHealth >= maxHealth * 0.5f)
                            {
                                estado = EnemyState.Asalto;
                            }
                        }
                        else if (actHealth <= maxHealth * 0.35)
                        {
                            estado = EnemyState.Retirada;
                        }
                    }
                    else if (!closeEnemy)
                    {
                        if (actHealth > maxHealth * 0.35f)
                        {
                            if (EvalOportunidad())
                            {
                                estado = EnemyState.Asalto;
                            }
                            else if (!_onAvoid)
                            {
                                estado = EnemyState.Covertura;
                            }
                        }
                        else if (actHealth <= maxHealth * 0.35f)
                        {
                            estado = EnemyState.Retirada;
                        }
                    }
                    else if (actHealth <= maxHealth * 0.35f)
                    {
                        estado = EnemyState.Retirada;
                    }
                }
            }
        }
        else if (goal)
        {
            // goal is set in OnTriggerEnter on Finish. Destroy takes effect after the current
            // frame, so the rest of this Update still runs.
            estado = EnemyState.Esperando;
            if(_game.tipoScoreNivel==GameControll.LevelType.Riot)
                Destroy(this.gameObject);
        }
    }
    
    /// <summary>
    /// True when this agent is closer to its target than the nearest police is to that target, or
    /// when no police is within 1000 units. It needs a set _target.
    /// </summary>
    public bool EvalOportunidad()
    {
        
        bool opp = false;
        Transform ce = CloseEnemy();
        // With no police within 1000 units, none is nearer the target.
        if (!ce) return true;
        // distanceToTarget comes from Update this frame. With the agent 5 from the target and the
        // police 7 away, the result is true.
        float distTarget = (ce.position - _target.transform.position).magnitude;
        if (distanceToTarget < distTarget)
        {
            opp = true;
        }
        return opp;
    }

    /// <summary>
    /// With maxHealth 4: health 4 is green, 2 or 3 is yellow (above 1.4), 1 is magenta (at most
    /// 1.0), and 0 or below is death. With maxHealth 10, health 3 matches no branch and keeps its
    /// colour.
    /// </summary>
    void ColorVida()
    {
        if (actHealth == maxHealth)
        {
            this.transform.GetComponent<MeshRenderer>().material.color = Color.green;
        }
        else if (actHealth < maxHealth && actHealth > maxHealth * 0.35f)
        {
            // herido makes each agent count once in heridosnumRiot.
            if (!herido)
            {
                GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControll>().heridosnumRiot++;
                herido = true;
            }
            this.transform.GetComponent<MeshRenderer>().material.color =Color.yellow ;
        }
        else if (actHealth <= maxHealth * 0.25f && actHealth > 0)
        {
            this.transform.GetComponent<MeshRenderer>().material.color = Color.magenta;
        }
        else if (actHealth <= 0)
        {
            // The animation call repeats each frame, while the counters and collider removal run
            // once, guarded by dead.
            this.transform.GetComponentInChildren<Animator>().Play("Muerte");
            if (!dead)
            {
                _game.konumRiot++;
                _game.actnumRiot--;
                dead = true;
                estado = EnemyState.Quieto;
                this.transform.GetComponent<Collider>().isTrigger = true;
                // GetComponentsInChildren includes this object's own colliders, so they are
                // removed too.
                Collider[] collider = this.gameObject.GetComponentsInChildren<Collider>();
                foreach (var c in collider)
                {
                    Destroy(c);
                }
            }
            // Runs every frame while dead, because the Quieto branch keeps calling ColorVida.
            rigid.velocity = Vector3.zero;
            rigid.angularVelocity = Vector3.zero;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!dead)
        {
            // GetComponentInParent checks the collider's own object first, so this tag and the
            // Transform added to band are the collider's own.
            _otherParentTag = other.GetComponentInParent<Transform>().tag;
            _otherTag = other.GetComponent<Transform>().tag;
            _thisTag = this.transform.GetComponent<Transform>().tag;

            if (_thisTag == tagVision && _otherTag == tagEnemy && other.transform.name != this.transform.name)
            {
                onGroup = true;
                this.band.Add(other.GetComponentInParent<Transform>());
                
            }
            // Any trigger entry sets closePartner while this object is tagged Vision.
            if (_thisTag == tagVision)
            {
                closePartner = true;
            }
            if (_otherTag == tagPlayer)
            {
                // On entry, closeEnemy needs the player inside distEnemy. OnTriggerStay later sets
                // it at any distance.
                if ((other.GetComponent<Transform>().position - this.transform.position).magnitude < distEnemy)
                {
                    closeEnemy = true;
                }
            }
            // goal makes the score count once. EvaluarAccion then switches to Esperando.
            if (_otherTag == tagFinish && !goal)
            {
                GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControll>().scoreRiot++;
                GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControll>().actnumRiot--;
                goal = true;
            }
            if (_otherTag == tagExit && !scaped)
            {
                GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControll>().scorePlayer++;
                GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControll>().actnumRiot--;
                this.estado = EnemyState.Retirada;
                scaped = true;
            }
            if (_otherTag == tagStay)
            {
                // EvaluarAccion runs before Update's Esperando handling and can replace this
                // state.
                estado = EnemyState.Esperando;
            }
        }
    }

    
    /// <summary>
    /// Branches on the tag of the collider it is called for.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        // Runs each physics step while overlapping. An Enemy-tagged overlap sets onGroup without
        // adding to band, and closePartner follows whether band has members.
        if (!dead)
        {
            _otherTag = other.GetComponent<Transform>().tag;
            if (other.transform.name != _nameThis)
            {
                if (_otherTag == tagEnemy)
                {
                    onGroup = true;
                }
                else if (_otherTag == tagVision)
                {
                    if (band.Count == 0)
                    {
                        closePartner = false;
                    }
                    else
                    {
                        closePartner = true;
                    }
                }
                else if (_otherTag == tagPlayer)
                {
                    closeEnemy = true;
                }
            }
        }
    }

    
    private void OnTriggerExit(Collider other)
    {
        if (!dead)
        {
            if (other.GetComponent<Transform>().tag == tagEnemy && other.transform.name != _nameThis)
            {
                // When band empties, the group and partner flags clear together.
                band.Remove(other.GetComponent<Transform>());
                if (band.Count == 0)
                {
                    onGroup = false;
                    closePartner = false;
                }
            }

            if (other.GetComponent<Transform>().tag == tagVision)
            {
                if (band.Count == 0)
                {
                    closePartner = false;
                }
            }
            if (other.GetComponent<Transform>().tag == tagPlayer)
            {
                closeEnemy = false;
            }
            if (other.transform.tag == tagAEnemy)
            {
                if (other.GetComponent<CopIAControll>())
                {
                    // Releases the _action flag on a CopIAControll leaving the trigger.
                    other.GetComponent<CopIAControll>()._action = false;
                }
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == tagBullet)
        {

            // Each bullet hit costs one point. ColorVida handles the outcome on the next Update.
            actHealth--;
            this.transform.GetComponent<AudioSource>().Play();
            this.transform.GetComponentInChildren<ParticleSystem>().Play();
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.transform.tag == tagBonus)
        {
            this._onAvoid = false;
        }
    }

    void OnParticleCollision()
    {
        _onAvoid = true;
        // Forces retreat, though EvaluarAccion in the next Update can choose another state.
        estado = EnemyState.Retirada;
    }

}
