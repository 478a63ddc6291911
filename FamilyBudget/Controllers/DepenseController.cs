/*
 * Gives the signed-in user create, read, update and delete pages for their Depense rows, plus a
 * DetailAll listing. Every action requires the "IdUtilisateur" session key and filters by that
 * owner, so foreign expenses answer 404. Listing, details and delete pages Include the related
 * Compte and Utilisateur so views can show them. Create and edit forms get dropdown lists in
 * ViewData built from the user's own accounts and own user row. After a failed validation these
 * lists are rebuilt, because ViewData does not survive from the GET request. POST handlers force
 * IdUtilisateur from the session, and successful writes redirect to the depense list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using FamilyBudget.Models;
using Microsoft.EntityFrameworkCore;
using FamilyBudget.Data;

namespace FamilyBudget.Controllers
{
    public class DepenseController : Controller
    {
        /// <summary>
        /// Shared by all queries of one request and released in Dispose below.
        /// </summary>
        private readonly ApplicationDbContext _context = new ApplicationDbContext();

        // GET: Depense
        public async Task<IActionResult> depense()
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login","Compte");
            }
            // The query is only composed here and runs at ToListAsync on the next line; the two
            // Includes load each expense's account and user for the view.
            var depenses = _context.Depenses.Where(d => d.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur"))).Include(d => d.Compte).Include(d => d.Utilisateur);
            return View(await depenses.ToListAsync());
        }

        // GET: Depense/Details/5
        public async Task<IActionResult> Details(int? id)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            if (id == null)
            {
                return NotFound();
            }

            var depense = await _context.Depenses
                .Include(d => d.Compte)
                .Include(d => d.Utilisateur)
                .FirstOrDefaultAsync(m => m.IdDepenses == id && m.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur")));
            if (depense == null)
            {
                return NotFound();
            }

            return View(depense);
        }

        public async Task<IActionResult> DetailAll()
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            // The id is parsed once into a local; the query then matches depense() and feeds its
            // own view.
            var idUtilisateur = int.Parse(HttpContext.Session.GetString("IdUtilisateur"));

            var depenses = await _context.Depenses
                .Where(d => d.IdUtilisateur == idUtilisateur)
                .Include(d => d.Compte)  // Charger les informations du compte associé
                .Include(d => d.Utilisateur) // Charger les informations de l'utilisateur associé
                .ToListAsync();

            return View(depenses);
        }




        // GET: Depense/Create
        public IActionResult Create()
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            // Both the value and the shown text of each option are IdCompte, so the form lists
            // account numbers, not types. The user list holds at most the signed-in user.
            ViewData["IdCompte"] = new SelectList(_context.Comptes.Where(c => c.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur"))), "IdCompte", "IdCompte");
            ViewData["IdUtilisateur"] = new SelectList(_context.Utilisateurs.Where(u => u.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur"))), "IdUtilisateur", "IdUtilisateur");
            return View();
        }

        // POST: Depense/Create
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Create([Bind("IdUtilisateur,IdCompte,IdBudget,Montant,DateDepense")] Depense depense)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            // The posted owner is replaced before ModelState is checked.
            depense.IdUtilisateur = int.Parse(HttpContext.Session.GetString("IdUtilisateur"));
            if (ModelState.IsValid)
            {
                _context.Add(depense);
                await _context.SaveChangesAsync();
                // nameof(depense) names the bound parameter; its text "depense" equals the list
                // action's name.
                return RedirectToAction(nameof(depense));
            }
            // The dropdowns are rebuilt with the posted IdCompte and IdUtilisateur preselected, so
            // the redisplayed form keeps the user's choices.
            ViewData["IdCompte"] = new SelectList(_context.Comptes.Where(c => c.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur"))), "IdCompte", "IdCompte", depense.IdCompte);
            ViewData["IdUtilisateur"] = new SelectList(_context.Utilisateurs.Where(u => u.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur"))), "IdUtilisateur", "IdUtilisateur", depense.IdUtilisateur);
            return View(depense);
        }

        // GET: Depense/Edit/5
        public async Task<IActionResult> Edit(int? id)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            if (id == null)
            {
                return NotFound();
            }

            // FindAsync searches by key without Includes; ownership is compared on the next line.
            var depense = await _context.Depenses.FindAsync(id);
            if (depense == null || depense.IdUtilisateur != int.Parse(HttpContext.Session.GetString("IdUtilisateur")))
            {
                return NotFound();
            }
            // Preselects the expense's current account and user in the edit form.
            ViewData["IdCompte"] = new SelectList(_context.Comptes.Where(c => c.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur"))), "IdCompte", "IdCompte", depense.IdCompte);
            ViewData["IdUtilisateur"] = new SelectList(_context.Utilisateurs.Where(u => u.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur"))), "IdUtilisateur", "IdUtilisateur", depense.IdUtilisateur);
            return View(depense);
        }

        // POST: Depense/Edit/5
        // To protect from overposting attacks, enable the specific properties you want to bind to.
        // For more details, see http://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> Edit(int id, [Bind("IdDepenses,IdCompte,IdUtilisateur,IdBudget,Montant,DateDepense")] Depense depense)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            depense.IdUtilisateur = int.Parse(HttpContext.Session.GetString("IdUtilisateur"));
            // Fails when the route id and the posted IdDepenses differ, or when the session user
            // does not own the id. Any leaves nothing tracked, so Update can attach the posted
            // entity.
            if (id != depense.IdDepenses || !_context.Depenses.Any(d => d.IdDepenses == id && d.IdUtilisateur == depense.IdUtilisateur))
            {
                return NotFound();
            }

            if (ModelState.IsValid)
            {
                // Every bound column is written as posted, IdBudget, Montant and DateDepense
                // included.
                _context.Update(depense);
                await _context.SaveChangesAsync();
                return RedirectToAction(nameof(depense));
            }
            // Rebuilt for the same reason as in Create, keeping the posted selections.
            ViewData["IdCompte"] = new SelectList(_context.Comptes.Where(c => c.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur"))), "IdCompte", "IdCompte", depense.IdCompte);
            ViewData["IdUtilisateur"] = new SelectList(_context.Utilisateurs.Where(u => u.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur"))), "IdUtilisateur", "IdUtilisateur", depense.IdUtilisateur);
            return View(depense);
        }

        // GET: Depense/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            if (id == null)
            {
                return NotFound();
            }

            // The Includes let the confirmation page show the related account and user before
            // deletion.
            var depense = await _context.Depenses
                .Include(d => d.Compte)
                .Include(d => d.Utilisateur)
                .FirstOrDefaultAsync(m => m.IdDepenses == id && m.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur")));
            if (depense == null)
            {
                return NotFound();
            }

            return View(depense);
        }

        // POST: Depense/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            if (HttpContext.Session.GetString("IdUtilisateur") == null)
            {
                return RedirectToAction("Login", "Compte");
            }
            var depense = await _context.Depenses.FindAsync(id);
            // A missing or foreign id removes nothing; the save then changes nothing, and the user
            // still lands on the list.
            if (depense != null && depense.IdUtilisateur == int.Parse(HttpContext.Session.GetString("IdUtilisateur")))
            {
                _context.Depenses.Remove(depense);
            }

            await _context.SaveChangesAsync();
            // Here nameof(depense) names the local variable, still the text "depense".
            return RedirectToAction(nameof(depense));
        }

        // Libère le contexte à la fin de la requête
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _context.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
